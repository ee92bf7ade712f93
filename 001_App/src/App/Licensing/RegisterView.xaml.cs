/*
 * A WPF control that shows the machine code, the stored credentials and license details, and
 * registers a license from a username and password. LoadRegistrationData fills the fields and
 * calls ShowRegisterInfo(true). The register button sends the typed values through
 * SessionState.WriteUserInfo. It then treats an empty SessionState.ConfigReader.Message as success
 * and any other message as failure. On success it may persist the credentials, shows the expiry,
 * and raises RegistrationCompleted.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using App.Io;
using Authorization;
using Diagnostics2;
using Dialogs2;
using Display;
using LicenseContracts;
using LicenseHelper;
using ResourceHelper;
using SessionHub;
using Telemetry;

namespace App.Licensing
{
    /// <summary>
    /// RegisterView.xaml 的交互逻辑
    /// </summary>
    public partial class LicenseRegistrationControl : UserControl
    {
        /// <summary>
        /// Raised with a null sender and null arguments, only after a registration whose config
        /// message came back empty.
        /// </summary>
        public event EventHandler RegistrationCompleted;

        public LicenseRegistrationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置信息展示
        /// </summary>
        public void LoadRegistrationData()
        {
            // 获取机器码
            txtMachineCode.Text = UpdateStore.GetMachineCode();
            // The fields start from the values currently held in the session config, not from
            // anything typed earlier.
            tbRegUsername.Text = SessionState.ConfigReader.UserName;
            tbPwd.Text = SessionState.ConfigReader.Pwd;
            ShowRegisterInfo(true);
        }

        private void BtnRegister_Click(object sender, RoutedEventArgs e)
        {
            RegisterInfo();
        }

        private void RegisterInfo()
        {
            string name = tbRegUsername.Text;
            string pwd = tbPwd.Text;
            string msg = string.Empty;
            // Only one error is reported: when both fields are empty, the username message wins.
            if (string.IsNullOrEmpty(tbRegUsername.Text))
            {
                msg = ThemeLoader.FindResource("username_is_empty");
            }
            else if (string.IsNullOrEmpty(tbPwd.Text))
            {
                msg = ThemeLoader.FindResource("password_is_empty");
            }
            if (!string.IsNullOrEmpty(msg))
            {
                MessageBoxHelper.ShowError(msg);
                // This return comes before the try, so the finally block does not show the same
                // error a second time.
                return;
            }
            // Each catch sets msg, and the finally block then stores it in ConfigReader.Message
            // and shows it. After a normal pass msg is still empty, so the finally block shows
            // nothing more.
            try
            {
                ILicenseRequest model = new LicenseRequest();
                model.UserName = name;
                model.Pwd = pwd;
                model.IsRegSave = true;
                SessionState.WriteUserInfo(model);

                // The result is read back from the config message rather than returned by
                // WriteUserInfo; false also clears the labels.
                var state = string.IsNullOrEmpty(SessionState.ConfigReader.Message);

                ShowRegisterInfo(state);
                if (state)
                {
                    // The config's IsRegSave flag is checked here, not the request's flag set
                    // above.
                    if (SessionState.ConfigReader.IsRegSave)
                    {
                        EventTracker.WriteValue("username", name, true);
                        EventTracker.WriteValue("password", pwd, true);
                        EventTracker.Save();
                    }
                    var key = ThemeLoader.FindResource("license_text");
                    var text = UpdateStore.GetExpireDate();
                    // The resource string gets the username as {0} and the expiry date as {1}.
                    MessageBoxHelper.ShowMessage(string.Format(key, tbRegUsername.Text, text));
                    RegistrationCompleted?.Invoke(null, null);
                }
                else
                {
                    // On failure the stored entries are blanked, but no Save call follows, unlike
                    // the success branch.
                    EventTracker.WriteValue("username", "", true);
                    EventTracker.WriteValue("password", "", true);
                    MessageBoxHelper.ShowError(SessionState.ConfigReader.Message);
                }
            }
            catch (FormatException)
            {
                // Format and cryptographic errors both map to the same localized name/password
                // message.
                msg = ThemeLoader.FindResource("name_pwd_error");
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                msg = ThemeLoader.FindResource("name_pwd_error");
            }
            catch (Exception ex)
            {
                // Other exceptions show their raw message, and only the stack trace is logged.
                msg = ex.Message;
                ErrorReporter.Error(string.Format(ex.StackTrace), null);
            }
            finally { if (!string.IsNullOrEmpty(msg)) { SessionState.ConfigReader.Message = msg; MessageBoxHelper.ShowError(msg); } }
        }

        /// <summary>
        /// 显示注册信息
        /// </summary>
        /// <param name="isShow"></param>
        private void ShowRegisterInfo(bool isShow)
        {
            // A failed registration passes false, which empties both labels.
            if (isShow)
            {
                var date = UpdateStore.GetExpireDate();
                labExpireDate.Text = date;
                labUserType.Text = UserHelper.ConvertLicensedType(SessionState.ConfigReader.GetLicType());
            }
            else
            {
                labExpireDate.Text = null;
                labUserType.Text = null;
            }
            // The panel is made visible only in share mode, and this method never hides it again.
            if (UpdateStore.IsShare())
            {
                powerPanel.Visibility = Visibility.Visible;
                powerFile.IsChecked = LicenseChecker.IsFlagSetInConfig(EntryKind.File);
                powerFolder.IsChecked = LicenseChecker.IsFlagSetInConfig(EntryKind.Directory);
                powerDrive.IsChecked = LicenseChecker.IsFlagSetInConfig(EntryKind.Drive);
                powerOverlay.IsChecked = LicenseChecker.IsFlagSetInConfig(EntryKind.Overlay);
            }
        }

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        private void BtnCopy_Click(object sender, RoutedEventArgs e)
        {
            // Trim removes surrounding whitespace, so the clipboard gets only the code itself.
            Clipboard.SetDataObject(txtMachineCode.Text.Trim());
            MessageBoxHelper.Tip(ThemeLoader.FindResource("copy_over_are"));
        }
    }
}
