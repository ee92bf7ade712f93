namespace CyneBex.VersionHistory
{
    /// <summary>
    /// One entry of the version history: its notes, date and version tag.
    /// </summary>
    public class VersionTimeline
    {
        public string Header { get; set; }

        public string Timestamp { get; set; }

        public string Tag { get; set; }

        public bool IsExpanded { get; set; }
    }
}
