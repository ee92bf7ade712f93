namespace CyneBex.Common.Models
{
    /// <summary>
    /// A shell handler entry of the settings: its kind, its class number and the Windows version it needs.
    /// </summary>
    public class ShortcutItem
    {
        public string ContextMenuClsidType { get; set; }

        public int ContextMenuClsid { get; set; }

        public string OsVersion { get; set; }
    }
}
