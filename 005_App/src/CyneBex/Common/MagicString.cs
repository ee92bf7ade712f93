namespace CyneBex.Common
{
    /// <summary>
    /// Registry names and channel names the shell extension reads and writes.
    /// </summary>
    public static class MagicString
    {
        public const string DefaultIcon = "DefaultIcon";
        public const string DefaultIconCommaSeparator = ",";
        public const string DefaultIcon_Unnecessary = @"shell\open\command";
        public const string MenuIconCommaSeparator = ",";
        public const string Shell32_Exe = "shell32.dll";
        public const string Colors_Ext_CanEdit = "Colors.Ext.CanEdit";
        public const string SOFTWARE_Classes_Directory_Background_ContextMenuHandlers = @"SOFTWARE\Classes\";
        public const string Paragraph = @"\";
        public const string ShellEx_ContextMenuHandlers_CyneBex = @"shellex\ContextMenuHandlers\CyneBex";
        public const string MenuText = "MenuText";
        public const string CurrentUserClassesPrefix = @"Software\Classes\";
        public const string RefreshResult = "RefreshResult";
    }
}
