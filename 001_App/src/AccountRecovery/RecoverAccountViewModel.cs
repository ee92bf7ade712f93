/*
 * Runs a multi-page account recovery wizard. The current page is the integer PageIndex, cast to a
 * RecoverStep value to decide what each press of Next does. NextAsync validates the page through
 * ValidateCurrentStep and makes that page's server call. Only on success does it push the old
 * index onto pageHistory and advance; GoBack pops that stack. The account lookup fills userId,
 * Email and TelPhone, which the later verification request from GetSendVerifyCodeModel and the
 * password reset request reuse. A locally generated captcha text guards the first page and is
 * regenerated after a mismatch and after a successful lookup.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows;
using System;
namespace AccountRecovery
{
    /// <summary>
    /// UserName, VerifyCode, Email, TelPhone, PassWord, ConfirmPassword, Closed and
    /// NotifyPropertyChanged are not declared here and come from the base class chain, whose
    /// GetSendVerifyCodeModel this class overrides.
    /// </summary>
    public class RecoverAccountViewModel : global::RegisterViewModel
    {
        /// <summary>
        /// Produces the captcha text the user must type on the Account page; the same instance is
        /// reused for every refresh.
        /// </summary>
        private Captcha.CaptchaImage captcha;
        private string nextText;
        private int pageIndex;
        private System.Windows.Visibility backButtonVisibility;
        /// <summary>
        /// Holds the index of each page left by a successful Next, most recent on top. Its count
        /// decides whether Back stays visible.
        /// </summary>
        private System.Collections.Generic.Stack<int> pageHistory;
        /// <summary>
        /// Set from the account lookup and sent with the password reset request; cleared to null
        /// when the lookup returns no account data.
        /// </summary>
        private string userId;
        /// <summary>
        /// Current captcha text. The RandomCode setter raises no change notification, so later
        /// updates go through RefreshRandomCode.
        /// </summary>
        private string randomCode;
        private System.Windows.Input.ICommand nextCommand;
        private System.Windows.Input.ICommand previewCommand;
        private System.Windows.Input.ICommand newVerifyCodeCommand;
        private bool checkPhone;
        /// <summary>
        /// Chooses which contact, email or phone, receives the verification code; read by
        /// ShowContactMethod, ValidateCurrentStep and GetSendVerifyCodeModel.
        /// </summary>
        private bool checkEmail;
        private System.Windows.Visibility emailVisibility;
        private System.Windows.Visibility phoneVisibility;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RecoverAccountViewModel()
        {
            // History starts empty on the first page, so there is nowhere to go back to yet.
            this.backButtonVisibility = System.Windows.Visibility.Collapsed;
            this.pageHistory = new System.Collections.Generic.Stack<int>();
            this.NextCommand = new CommandWrappers.RelayCommand(new System.Func<System.Threading.Tasks.Task>(this.NextAsync));
            this.NewVerifyCodeCommand = new CommandWrappers.RelayCommand(new System.Action(this.RefreshRandomCode));
            this.PreviewCommand = new CommandWrappers.RelayCommand(new System.Action(this.GoBack));
            // Captcha of four characters in the mixed style.
            this.captcha = new Captcha.CaptchaImage(4, Captcha.CaptchaImage.CaptchaStyle.Mixed);
            // The first captcha is produced here so the Account page has text to compare against
            // from the start.
            this.RandomCode = this.captcha.GenerateText();
            this.nextText = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.nextText);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GoBack()
        {
            // With an empty history, Back does not move; it only makes sure the button ends up
            // hidden.
            if (this.pageHistory.Count > 0)
            {
                this.PageIndex = this.pageHistory.Pop();
                // Returning to the first page clears VerifyCode. A code typed on a later page is
                // then not left in the shared field and checked against the captcha.
                if (this.pageIndex == 0)
                {
                    this.VerifyCode = null;
                }
            }

            // Checked after the pop, so pressing Back from the second page both returns to the
            // first and hides the button.
            if (this.pageHistory.Count == 0)
            {
                this.BackButtonVisibility = System.Windows.Visibility.Collapsed;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowContactMethod(bool useEmail)
        {
            if (useEmail)
            {
                this.CheckEmail = true;
                this.PhoneVisibility = System.Windows.Visibility.Collapsed;
                this.EmailVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.CheckPhone = true;
                this.CheckEmail = false;
                this.EmailVisibility = System.Windows.Visibility.Collapsed;
                this.PhoneVisibility = System.Windows.Visibility.Visible;
            }

            base.NotifyPropertyChanged<System.Windows.Visibility>((System.Linq.Expressions.Expression<System.Func<System.Windows.Visibility>>)(() => this.EmailVisibility));
            base.NotifyPropertyChanged<System.Windows.Visibility>((System.Linq.Expressions.Expression<System.Func<System.Windows.Visibility>>)(() => this.PhoneVisibility));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ValidateCurrentStep()
        {
            RecoveryWizardSteps.RecoverStep step = (RecoveryWizardSteps.RecoverStep)this.pageIndex;
            string error = null;
            if (step == RecoveryWizardSteps.RecoverStep.Account)
            {
                if (string.IsNullOrEmpty(this.UserName))
                {
                    error = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.loginName) +
                        App.Text.StringExtensions.ResolveText(Localization2.UiStrings.cannotEmpty);
                }
                else if (string.IsNullOrEmpty(this.VerifyCode))
                {
                    error = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.verifyCode) +
                        App.Text.StringExtensions.ResolveText(Localization2.UiStrings.cannotEmpty);
                }
                else if (this.RandomCode != this.VerifyCode.ToUpper())
                {
                    error = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.verifyCodeError);
                    this.RefreshRandomCode();
                }
            }
            else if (step == RecoveryWizardSteps.RecoverStep.ChooseMethod)
            {
                // The method choice page has nothing to reject. It applies the selection so the
                // next page shows only the chosen contact field.
                this.ShowContactMethod(this.CheckEmail);
            }
            else if (step == RecoveryWizardSteps.RecoverStep.Verify)
            {
                if (this.CheckEmail)
                {
                    if (string.IsNullOrEmpty(this.Email))
                    {
                        error = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.email) +
                            App.Text.StringExtensions.ResolveText(Localization2.UiStrings.cannotEmpty);
                    }
                }
                else if (string.IsNullOrEmpty(this.TelPhone))
                {
                    error = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.telPhone) +
                        App.Text.StringExtensions.ResolveText(Localization2.UiStrings.cannotEmpty);
                }

                // Runs after the contact check, so when both the contact and the code are empty
                // the code message overwrites the contact message.
                if (string.IsNullOrEmpty(this.VerifyCode))
                {
                    error = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.verifyCode) +
                        App.Text.StringExtensions.ResolveText(Localization2.UiStrings.cannotEmpty);
                }
            }
            else if (step == RecoveryWizardSteps.RecoverStep.ResetPassword)
            {
                if (string.IsNullOrEmpty(this.PassWord))
                {
                    error = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.password) +
                        App.Text.StringExtensions.ResolveText(Localization2.UiStrings.cannotEmpty);
                }
                else if (this.PassWord.Length < 6)
                {
                    error = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.passwordLessThan6Digits);
                }
                else if (this.PassWord != this.ConfirmPassword)
                {
                    error = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.passwordsDonotMatch);
                }
            }

            // An empty or null error means no rule on this page failed.
            bool valid = string.IsNullOrEmpty(error);
            if (!valid)
            {
                Dialogs2.MessageBoxHelper.ShowError(error);
            }

            return valid;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private async System.Threading.Tasks.Task NextAsync()
        {
            RecoveryWizardSteps.RecoverStep step = (RecoveryWizardSteps.RecoverStep)this.pageIndex;
            // On the final page Next only closes the wizard, without validation or a server call.
            if (step == RecoveryWizardSteps.RecoverStep.Completed)
            {
                this.Closed = true;
                return;
            }

            if (!this.ValidateCurrentStep())
            {
                return;
            }

            string error = null;
            // Pages advance by one unless the lookup finds exactly one contact method.
            int stepCount = 1;
            if (step == RecoveryWizardSteps.RecoverStep.Account)
            {
                // Posts the user name; the result carries an error message and, when an account is
                // found, its data as JSON.
                ApiResults.ApiResult result = await AsyncApiCalls.ApiClient.PostAsync(ResourceStrings.StringTable.dlkG5CVw4QA(42694), (object)this.UserName);
                error = result.GetErrorMessage();
                // Account data is only read when the JSON is present; otherwise userId is cleared
                // and only the result's own error decides whether the wizard moves on.
                if (!string.IsNullOrEmpty(((ActivityRecords.ActivityRecord)result).GetDataJson()))
                {
                    RecoveredAccounts.AccountInfo account = JsonDecoding.JsonParseHelper.UBPNjmIpcbt<RecoveredAccounts.AccountInfo>(((ActivityRecords.ActivityRecord)result).GetDataJson());
                    this.userId = account.GetUserId();
                    this.Email = account.GetEmail();
                    this.TelPhone = account.GetTelPhone();
                    base.NotifyPropertyChanged<string>((System.Linq.Expressions.Expression<System.Func<string>>)(() => this.Email));
                    base.NotifyPropertyChanged<string>((System.Linq.Expressions.Expression<System.Func<string>>)(() => this.TelPhone));
                    // An account with neither email nor phone cannot receive a code, so the wizard
                    // stays on this page with an error.
                    if (string.IsNullOrEmpty(this.Email) && string.IsNullOrEmpty(this.TelPhone))
                    {
                        error = ResourceStrings.StringTable.dlkG5CVw4QA(42714);
                    }
                    else
                    {
                        // With both contacts, email is preselected and the user advances one page
                        // to choose.
                        if (!string.IsNullOrEmpty(this.Email) && !string.IsNullOrEmpty(this.TelPhone))
                        {
                            this.CheckEmail = true;
                            base.NotifyPropertyChanged<bool>((System.Linq.Expressions.Expression<System.Func<bool>>)(() => this.CheckEmail));
                            stepCount = 1;
                        }
                        else if (!string.IsNullOrEmpty(this.Email))
                        {
                            this.ShowContactMethod(true);
                            // With a single contact, that method is applied directly and the index
                            // jumps by two, skipping the page after this one: index 0 becomes 2.
                            stepCount = 2;
                        }
                        else if (!string.IsNullOrEmpty(this.TelPhone))
                        {
                            this.ShowContactMethod(false);
                            stepCount = 2;
                        }

                        // A fresh captcha and an emptied VerifyCode make the shared code field
                        // start blank on the next page.
                        this.RefreshRandomCode();
                        this.VerifyCode = null;
                    }
                }
                else
                {
                    this.userId = null;
                }
            }
            else if (step == RecoveryWizardSteps.RecoverStep.Verify)
            {
                VerifyCodeRequests.SendVerifyCodeRequest request = this.GetSendVerifyCodeModel();
                // The server-issued code is upper-cased before sending; the null-conditional
                // leaves a null VerifyCode as null.
                request.SetCodeToCheck(this.VerifyCode?.ToUpper());
                error = (await AsyncApiCalls.ApiClient.PostAsync(ResourceStrings.StringTable.dlkG5CVw4QA(42758), (object)request)).GetErrorMessage();
            }
            else if (step == RecoveryWizardSteps.RecoverStep.ResetPassword)
            {
                PasswordRequests.ResetPasswordRequest resetRequest = new PasswordRequests.ResetPasswordRequest();
                ((UserRequestContracts.IUserRequest)resetRequest).BkyIgNxTLt(this.userId);
                resetRequest.SetPassword(this.PassWord);
                error = (await AsyncApiCalls.ApiClient.PostAsync(ResourceStrings.StringTable.dlkG5CVw4QA(42804), (object)resetRequest)).GetErrorMessage();
            }

            // Any validation-free failure from the server keeps the user on the current page;
            // nothing is pushed onto the history.
            if (!string.IsNullOrEmpty(error))
            {
                Dialogs2.MessageBoxHelper.ShowError(error);
                return;
            }

            // The index before the jump is pushed. Back after a two-page jump therefore returns to
            // where the user was: 0 goes to 2, and Back pops 0.
            this.pageHistory.Push(this.PageIndex);
            this.PageIndex = this.PageIndex + stepCount;
            step = (RecoveryWizardSteps.RecoverStep)this.pageIndex;
            // Back is shown only on pages strictly between Account and Completed. On Completed it
            // is hidden, so the user can only finish.
            if (step > RecoveryWizardSteps.RecoverStep.Account && step < RecoveryWizardSteps.RecoverStep.Completed)
            {
                this.BackButtonVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.BackButtonVisibility = System.Windows.Visibility.Collapsed;
            }

            // Relabels Next for the last page; the following press hits the Completed branch and
            // sets Closed.
            if (step == RecoveryWizardSteps.RecoverStep.Completed)
            {
                this.NextText = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.done);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshRandomCode()
        {
            this.RandomCode = this.captcha.GenerateText();
            base.NotifyPropertyChanged<string>((System.Linq.Expressions.Expression<System.Func<string>>)(() => this.RandomCode));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override VerifyCodeRequests.SendVerifyCodeRequest GetSendVerifyCodeModel()
        {
            VerifyCodeRequests.SendVerifyCodeRequest request = new VerifyCodeRequests.SendVerifyCodeRequest();
            if (this.CheckEmail)
            {
                request.SetCodeRecipient(this.Email);
                request.DSmISm4paP(1);
            }
            else
            {
                request.SetCodeRecipient(this.TelPhone);
                request.DSmISm4paP(2);
            }

            request.af8IwRhDp1(true);
            request.SetCodeKind(2);
            return request;
        }

        /// <summary>
        /// Plain storage without change notification; RefreshRandomCode raises it when the text
        /// changes.
        /// </summary>
        public string RandomCode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.randomCode;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.randomCode = value;
            }
        }
        public System.Windows.Input.ICommand NextCommand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.nextCommand;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.nextCommand = value;
            }
        }
        public System.Windows.Input.ICommand PreviewCommand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.previewCommand;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.previewCommand = value;
            }
        }
        public System.Windows.Input.ICommand NewVerifyCodeCommand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.newVerifyCodeCommand;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.newVerifyCodeCommand = value;
            }
        }
        /// <summary>
        /// The setter notifies, so views follow page changes made by both Next and Back.
        /// </summary>
        public int PageIndex
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.pageIndex;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.pageIndex = value;
                base.NotifyPropertyChanged(ResourceStrings.StringTable.dlkG5CVw4QA(28256));
            }
        }

        public bool CheckPhone
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.checkPhone;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.checkPhone = value;
            }
        }
        /// <summary>
        /// The setter does not notify; NextAsync raises the notification itself after preselecting
        /// email.
        /// </summary>
        public bool CheckEmail
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.checkEmail;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.checkEmail = value;
            }
        }
        public System.Windows.Visibility EmailVisibility
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.emailVisibility;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.emailVisibility = value;
            }
        }
        public System.Windows.Visibility PhoneVisibility
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.phoneVisibility;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.phoneVisibility = value;
            }
        }

        /// <summary>
        /// The setter notifies, so the button follows every change from NextAsync and GoBack.
        /// </summary>
        public System.Windows.Visibility BackButtonVisibility
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.backButtonVisibility;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.backButtonVisibility = value;
                base.NotifyPropertyChanged(ResourceStrings.StringTable.dlkG5CVw4QA(28278));
            }
        }

        /// <summary>
        /// The setter notifies. The constructor assigns the field directly, so the initial label
        /// raises no notification.
        /// </summary>
        public string NextText
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.nextText;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.nextText = value;
                base.NotifyPropertyChanged(ResourceStrings.StringTable.dlkG5CVw4QA(28322));
            }
        }
    }
}
