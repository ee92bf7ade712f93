/*
 * Backs a change-password dialog whose update command checks the three fields, sends the new and
 * old password to the server, and on success closes the dialog and logs the user out. The checks
 * run in a fixed order and stop at the first failure. That failure is shown as an error and no
 * request is sent. The request is initialized from the current login's user info before the
 * passwords are set on it.
 */
using App.Text;
using Strings = Localization2;
using System.Windows.Input;
using DialogViewModels;
using Dialogs2;
using MessageEnums;
using UserRequestContracts;
using PasswordRequests;

namespace PasswordManagement
{
    public class ChangePasswordViewModel : DialogViewModel
    {
        string confirmPassword;
        private string password;
        private string oldPassword;
        private ICommand updateCommand;

        public ChangePasswordViewModel()
        {
            UpdateCommand = new RelayCommand(async () => 
            {
                // s stays null while every check passes and the first failing check sets it; e.g.
                // a filled old password and new "abc12" fail on length (5 < 6), so the match check
                // never runs.
                string s = null;
                if (string.IsNullOrEmpty(OldPassWord))
                    s = StringExtensions.JoinResolved(new[] { Strings.UiStrings.oldPassword, Strings.UiStrings.cannotEmpty });
                else if (string.IsNullOrEmpty(PassWord))
                    s = StringExtensions.JoinResolved(new[] { Strings.UiStrings.newPassword, Strings.UiStrings.cannotEmpty });
                else if (PassWord.Length < 6)
                    s = StringExtensions.ResolveText(Strings.UiStrings.passwordLessThan6Digits);
                else if (ConfirmPassword != PassWord)
                    s = StringExtensions.ResolveText(Strings.UiStrings.passwordsDonotMatch);
                if (!string.IsNullOrEmpty(s))
                {
                    MessageBoxHelper.ShowError(s);
                    return;
                }
                var data = new ResetPasswordRequest();
                ((IUserRequest)data).OnInit(LoginManager.GetInstance().GetLoginInfo().GetUserInfo());
                data.SetPassword(PassWord);
                data.SetOldPassword(OldPassWord);

                var response = await ApiClient.PostAsync(m.WebApiList.SetPasswordRequestKey, data);
                if (response.IsSuccess())
                {
                    // On success the dialog closes and a logout event is published before the
                    // notice asking the user to sign in again is shown.
                    Closed = true;
                    MessengerHub.Instance().PublishEvent(false, EventTypeConstant.PM_LOGOUT);
                    MessageBoxHelper.ShowMessage(StringExtensions.ResolveText(Strings.UiStrings.passwordNeedRelogin), MessageIcon.Information);
                }
                else
                {
                    s = StringExtensions.JoinResolved(new[] { Strings.UiStrings.update, Strings.UiStrings.fail });
                    // The server's message is appended directly after the joined failure text,
                    // with no separator added here.
                    MessageBoxHelper.ShowError(s + response.GetMessage());
                }
            });
        }

        public ICommand UpdateCommand
        {
            get => updateCommand;
            set => updateCommand = value;
        }
        public string PassWord
        {
            get => password;
            set
            {
                password = value;
                RaisePropertyChanged(()=>PassWord);
            }
        }

        /// <summary>
        /// Unlike the other two fields, ConfirmPassword raises no change notification; the update
        /// command only reads it for the match check.
        /// </summary>
        public string ConfirmPassword
        {
            get => confirmPassword;
            set => confirmPassword = value;
        }

        public string OldPassWord
        {
            get => oldPassword;
            set
            {
                oldPassword = value;
                RaisePropertyChanged(()=>OldPassWord);
            }
        }
    }
}
