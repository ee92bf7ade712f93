/*
 * Backs the about dialog with display strings read from the resource string table, a version
 * string, and three commands. The commands send mail, show the version history dialog, or start a
 * process from a string table entry.
 */
using System.Diagnostics;
using WindowManager = WindowManagement.WindowManager;

namespace App.About
{
    /// <summary>
    /// 关于页面的ViewModel
    /// </summary>
    public class AboutViewModel : DialogViewModels.DialogViewModel
    {
        private readonly string _versionString;
        public string Email => ResourceStrings.StringTable.GetString(27876);
        public string WebUrl => ResourceStrings.StringTable.GetString(27910);
        public string AboutInfo => ResourceStrings.StringTable.GetString(27962);
        public string DiplayVersion => ResourceStrings.StringTable.GetString(28032);
        public System.Windows.Input.ICommand OpenEamilCommand { get; }
        public System.Windows.Input.ICommand OpenHistoryCommand { get; }
        public System.Windows.Input.ICommand OpenWebUrlCommand { get; }

        public string GetVersion()
        {
            return _versionString;
        }

        public AboutViewModel()
        {
            // The mail command reads the same string table entry as the Email property.
            OpenEamilCommand = new ItemDoubleClickHandler(obj => { Mail.MailLauncher.SendMail(ResourceStrings.StringTable.GetString(27876)); });
            OpenHistoryCommand = new RelayCommand(() => { WindowManager.ShowDialog(new CyneBex.VersionHistory.VersionHistoryWindow()); });
            OpenWebUrlCommand = new ItemDoubleClickHandler(obj => { Process.Start(ResourceStrings.StringTable.GetString(42506)); });
            // The version is read only once, at construction, so GetVersion keeps returning that
            // value for the life of this view model.
            _versionString = LicenseHelper.UpdateStore.GetCurrentVersion();
        }
    }
}
