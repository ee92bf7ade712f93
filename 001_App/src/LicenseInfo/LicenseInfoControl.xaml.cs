/*
 * Shows the current license details: expiry text, user type name, registered user name and four
 * feature flags for files, folders, drives and overlay icons, all read once when the control is
 * built.
 */
using System.Windows;
using System.Windows.Controls;
using App.Io;
using Authorization;
using Display;
using LicenseHelper;
using WindowManagement;
using Registration;
using SessionHub;

namespace LicenseInfo
{
    /// <summary>
    /// LicenseInfoControl.xaml 的交互逻辑
    /// </summary>
    public partial class LicenseInfoControl : UserControl
    {
        public LicenseInfoControl()
        {
            InitializeComponent();
            init();
        }

        private void init()
        {
            labExpireDate.Text = UpdateStore.getExpireFormat();
            labUserType.Text = UserTypeNames.getType(SessionState.ConfigReader.getRegisterType());
            tbRegUsername.Text = SessionState.ConfigReader.getRegisterUserName();
            powerFile.IsChecked = LicenseChecker.IsFlagSetInConfig(EntryKind.File);
            powerFolder.IsChecked = LicenseChecker.IsFlagSetInConfig(EntryKind.Directory);
            powerDrive.IsChecked = LicenseChecker.IsFlagSetInConfig(EntryKind.Drive);
            powerOverlay.IsChecked = LicenseChecker.IsFlagSetInConfig(EntryKind.OverlayIcon);
        }

        /// <summary>
        /// Opens the registration window; the fields are not reread afterwards, because init runs
        /// only from the constructor.
        /// </summary>
        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            WindowManager.ShowWindow(new RegisterWindow());
        }
    }
}
