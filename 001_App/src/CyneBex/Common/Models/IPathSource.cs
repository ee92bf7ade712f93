namespace CyneBex.Common.Models
{
    /// <summary>
    /// A sample record of the settings page: its label, time, colour (HTML text) and description.
    /// </summary>
    public class IPathSource
    {
        public string Index { get; set; }

        public string Time { get; set; }

        public string Color { get; set; }

        public string DescInfo { get; set; }
    }
}
