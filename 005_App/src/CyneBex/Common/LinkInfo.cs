namespace CyneBex.Common
{
    /// <summary>
    /// What a shortcut holds: its target and its icon location ("path,index").
    /// </summary>
    public class LinkInfo
    {
        public string TargetLocation { get; set; }

        public string IconLocation { get; set; }
    }
}
