/*
 * Backs a registration screen: it collects account fields, checks them locally and against the
 * server, and posts a registration request. The constructor wires three asynchronous commands. One
 * runs when a field loses focus and checks whether the user name or e-mail is already taken. One
 * requests an e-mail verification code and starts a 30-second resend countdown, and one validates
 * everything and submits. Errors are shown by writing messages into the shared ValidationManager
 * error table, switching validation rules to validate on target update, and raising property
 * change for the field so the bound control re-reads its error.
 */
namespace App.Registration
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using App.Commands;
    using App.Configuration;
    using App.Models;
    using App.Services;
    using App.Utility;
    using App.Validation;
    using App.ViewModels;
    using Infrastructure.Message;

    /// <summary>
    /// 用户注册页
    /// </summary>
    public class RegisterViewModel : AccountViewModelBase
    {
        /// <summary>
        /// 初始化一个<see cref="RegisterViewModel"/>类型的新实例
        /// </summary>
        public RegisterViewModel()
        {
            // The button text starts as the shared send-code tip; the countdown overwrites it and
            // puts the same tip back when it ends.
            this.verifyCodeTip = Infrastructure.ConstTips.GetConstTipsInfo.SendVerifyCodeTip;
            this.RegisterCommand = new AsyncCommand(this.RegisterAsync);
            this.SendVerifyCodeCommand = new AsyncCommand(this.SendVerifyCodeAsync);
            this.CheckRepetitionCommand = new AsyncCommand(this.CheckRepetitionAsync);
        }

        /// <summary>
        /// 检测重复 LostFocus事件的委托
        /// </summary>
        /// <param name="tag">要检测的字段名</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        private async Task CheckRepetitionAsync(object tag)
        {
            string findType = null;
            // The command parameter names the field that lost focus; only "UserName", "Email" and
            // "TelPhone" select a value, and any other name leaves findType null so the method
            // returns early.
            var key = tag.ToString();

            if (key == "UserName")
            {
                findType = this.UserName;
            }

            if (key == "Email")
            {
                findType = this.Email;
            }

            if (key == "TelPhone")
            {
                findType = this.TelPhone;
            }

            // Short values are not sent: "abc" (3 characters) returns without a server call, while
            // "abcd" is checked; four is also the minimum user name length in ValidationInfo.
            if (string.IsNullOrEmpty(findType) || findType.Length < 4)
            {
                return;
            }

            await Task.Run(async () =>
            {
                var checkResult = await ApiClient.PostAsync("Account/IsRepeatAccount", findType);

                // Turning ValidatesOnTargetUpdated on for custom rules makes them re-run when the
                // property change below is raised, so the new error entry is picked up by the
                // view.
                foreach (var item in ValidationManager.GetRules())
                {
                    if (item is CustomValidationRule)
                    {
                        item.ValidatesOnTargetUpdated = true;
                    }
                }

                // Any non-empty result text counts as "already registered", and an empty text
                // stores null for the field. Only UserName and Email have a branch that writes an
                // error here.
                var isError = !string.IsNullOrEmpty(((ApiResultBase)checkResult).GetResultText());
                if (key == "UserName")
                {
                    ValidationManager.GetErrors()["UserName"] = isError ? "用户名已被注册!" : null;
                    this.RaisePropertyChanged(() => this.UserName);
                }
                else if (key == "Email")
                {
                    ValidationManager.GetErrors()["Email"] = isError ? "邮箱已被注册!" : null;
                    this.RaisePropertyChanged(() => this.Email);
                }
            });
        }

        /// <summary>
        /// 注册方法
        /// </summary>
        /// <returns><see cref="Task"/>A task that represents the asynchronous operation.</returns>
        private async Task RegisterAsync()
        {
            // Local validation runs first and already highlights bad fields; the invite code check
            // below can only turn a pass into a fail and shows no message of its own.
            var isSuccess = this.ValidateInput();

            // 如果开启了强制邀请码，并且邀请码为空则不允许注册
            if (ClientSettings.GetCurrent()?.IsInviteCodeRequired() ?? false)
            {
                if (string.IsNullOrEmpty(this.inviteCode))
                {
                    isSuccess = false;
                }
            }

            if (!isSuccess)
            {
                return;
            }

            // The user name is sent as both account and display name, the verification code is
            // upper-cased before sending, and the stored invite code goes out as the token.
            var registerInput = new RegisterMemberInputDto();
            registerInput.SetAccount(this.UserName);
            registerInput.SetDisplayName(this.UserName);
            registerInput.SetPassword(this.PassWord);
            registerInput.SetTelPhone(this.TelPhone);
            registerInput.SetDomain("DOMAIN_PLACEHOLDER");
            registerInput.SetPasswordType("MemberPassword");
            registerInput.SetVerifyCode(this.VerifyCode?.ToUpper());
            registerInput.SetToken(this.inviteCode);
            registerInput.SetEmail(this.Email);

            var result = await ApiClient.PostAsync("Register", registerInput);

            // A null result counts as a failure and falls back to the generic "注册失败" message;
            // Closed is set only on success.
            if (result?.IsSuccess() == true)
            {
                MessageTips.ShowSuccess("账号已经注册成功，请使用");
                this.Closed = true;
            }
            else
            {
                MessageTips.ShowError(result?.GetMessage() ?? "注册失败");
            }
        }

        /// <summary>
        /// 讲sendcode的时候获取所需要的model类型的方法
        /// </summary>
        /// <returns>发送验证码所需的模型</returns>
        protected virtual SendVerifyCodeModel GetSendVerifyCodeModel()
        {
            // Returning null tells SendVerifyCodeAsync to stop without a request; each failure
            // goes into the Email error slot rather than a popup. Being virtual, a derived class
            // can supply its own model.
            if (string.IsNullOrEmpty(this.Email))
            {
                this.SetEmailError("邮箱不允许为空！");
                return null;
            }

            if (EmailValidator.IsEmail(this.Email) is false)
            {
                this.SetEmailError("邮箱格式不正确！");
                return null;
            }

            var sendModel = new SendVerifyCodeModel();
            sendModel.SetEmail(this.Email);
            sendModel.SetSendType(1);
            sendModel.SetIsCheckRepeat(false);

            return sendModel;
        }

        /// <summary>
        /// 发送验证码的方法
        /// </summary>
        /// <returns>A task that represents the asynchronous operation.</returns>
        private async Task SendVerifyCodeAsync()
        {
            // While a countdown runs, clicks return at once, so no new code can be requested until
            // the timer finishes.
            if (this.isCountingDown)
            {
                return;
            }

            var sendModel = this.GetSendVerifyCodeModel();
            if (sendModel is null)
            {
                return;
            }

            var result = await ApiClient.PostAsync("SendVerifyCode", sendModel);

            // The server message is written to the Email error slot whichever way the call went;
            // on failure it is also shown as a popup, and on success the countdown starts.
            this.SetEmailError(result.GetMessage());

            if (result.IsSuccess())
            {
                this.StartCountdown();
            }
            else
            {
                MessageTips.ShowError(result.GetMessage());
            }
        }

        /// <summary>
        /// 提示界面错误的方法
        /// </summary>
        /// <param name="message">错误信息</param>
        public void SetEmailError(string message)
        {
            // Same rule switch as in CheckRepetitionAsync; the given message replaces whatever
            // Email entry was there before, and the property change makes the view re-evaluate it.
            foreach (var item in ValidationManager.GetRules())
            {
                if (item is CustomValidationRule)
                {
                    item.ValidatesOnTargetUpdated = true;
                }
            }

            ValidationManager.GetErrors()["Email"] = message;
            this.RaisePropertyChanged(() => this.Email);
        }

        /// <summary>
        /// 设定token的方法
        /// </summary>
        /// <param name="inviteCode">邀请码</param>
        public void SetInviteCode(string inviteCode)
        {
            // Stored only here; RegisterAsync sends it as the token and refuses to register
            // without it when client settings require an invite code.
            this.inviteCode = inviteCode;
        }

        /// <summary>
        /// 验证信息的方法
        /// </summary>
        /// <param name="msg">The msg<see cref="string"/></param>
        /// <returns>The <see cref="bool"/></returns>
        protected override bool ValidationInfo(ref string msg)
        {
            // Base checks run first. After that, only the first failing rule below sets msg, so
            // the user sees one message at a time.
            if (base.ValidationInfo(ref msg) == false)
            {
                return false;
            }

            if (this.PassWord != this.ConfirmPassword)
            {
                msg = "输入的密码与确认密码不一致，请重新输入";
            }
            else if (string.IsNullOrEmpty(this.VerifyCode))
            {
                msg = "请输入邮箱验证码！";
            }
            else if (string.IsNullOrEmpty(this.Email))
            {
                msg = "请输入邮箱！";
            }

            // Length and format checks run only when the earlier checks left msg empty. Example:
            // name "abc" with everything else valid gives the user name length message. Name
            // "alice" with password "12345" (5 characters) gives the password length message.
            if (string.IsNullOrEmpty(msg))
            {
                var length = this.UserName.Length;
                if (length < 4 || length > 12)
                {
                    msg = "用户名长度应该为4-12字符之间";
                }
                else if (this.PassWord.Length < 6 || this.PassWord.Length > 15)
                {
                    msg = "密码长度应该为6-15字符之间";
                }
                else if (EmailValidator.IsEmail(this.Email) is false)
                {
                    msg = "邮箱格式不正确！";
                }
            }

            return string.IsNullOrEmpty(msg);
        }

        /// <summary>
        /// 注册前验证输入的方法
        /// </summary>
        /// <returns>验证是否通过</returns>
        private bool ValidateInput()
        {
            string msg = null;
            // On failure every rule, not only custom ones, is switched to validate on update, and
            // ShowError raises change for all five fields so each invalid one is redrawn; msg
            // itself is not shown here.
            var vidatorRes = this.ValidationInfo(ref msg);
            if (!vidatorRes)
            {
                foreach (var item in ValidationManager.GetRules())
                {
                    item.ValidatesOnTargetUpdated = true;
                }

                this.ShowError();
                return false;
            }

            return true;
        }

        /// <summary>
        /// 验证结束后错误提示的方法
        /// </summary>
        private void ShowError()
        {
            this.RaisePropertyChanged(() => this.UserName);
            this.RaisePropertyChanged(() => this.PassWord);
            this.RaisePropertyChanged(() => this.VerifyCode);
            this.RaisePropertyChanged(() => this.ConfirmPassword);
            this.RaisePropertyChanged(() => this.Email);
        }

        /// <summary>
        /// 成功发送消息后的方法
        /// </summary>
        private void StartCountdown()
        {
            // The label shows "30秒后重发" at once. Each one-second tick decrements total: the first
            // tick shows 29, and the thirtieth reaches 0, stops the timer, clears isCountingDown
            // and restores the send tip. Each call creates its own timer and counter.
            var total = 30;
            var valueTimer = new System.Windows.Threading.DispatcherTimer
            {
                Interval = new TimeSpan(0, 0, 0, 1, 0),
            };

            valueTimer.Tick += (obj, e) =>
            {
                total--;
                if (total <= 0)
                {
                    valueTimer.Stop();
                    this.isCountingDown = false;
                    total = 60;
                    this.VerifyCodeTip = Infrastructure.ConstTips.GetConstTipsInfo.SendVerifyCodeTip;
                }
                else
                {
                    this.VerifyCodeTip = total.ToString() + "秒后重发";
                    this.isCountingDown = true;
                }
            };

            this.VerifyCodeTip = total.ToString() + "秒后重发";
            this.isCountingDown = true;
            valueTimer.Start();
        }

        /// <summary>
        /// Runs SendVerifyCodeAsync; assigned in the constructor together with the other two
        /// commands.
        /// </summary>
        public ICommand SendVerifyCodeCommand { get; set; }

        /// <summary>
        /// Gets or sets the CheckRepetitionCommand
        /// </summary>
        public ICommand CheckRepetitionCommand { get; set; }

        /// <summary>
        /// Gets or sets the Email.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the TelPhone.
        /// </summary>
        public string TelPhone { get; set; }

        /// <summary>
        /// Gets or sets the ConfirmPassword
        /// </summary>
        public string ConfirmPassword { get; set; }

        /// <summary>
        /// Gets or sets the VerifyCode
        /// </summary>
        public string VerifyCode
        {
            // VerifyCode and VerifyCodeTip notify through OnPropertyChanged on every set. Email,
            // TelPhone and ConfirmPassword are auto-properties, so their only notifications in
            // this class are the explicit RaisePropertyChanged calls.
            get => this.verifyCode; set
            {
                this.verifyCode = value;
                this.OnPropertyChanged("VerifyCode");
            }
        }

        /// <summary>
        /// Gets or sets the VerifyCodeTip
        /// </summary>
        public string VerifyCodeTip
        {
            // Set from the countdown Tick handler; DispatcherTimer raises Tick on the dispatcher
            // thread that created it, so the bound label can update from there.
            get => this.verifyCodeTip; set
            {
                this.verifyCodeTip = value;
                this.OnPropertyChanged("VerifyCodeTip");
            }
        }

        /// <summary>
        /// 验证码
        /// </summary>
        private string verifyCode;

        /// <summary>
        /// 验证码按钮提示
        /// </summary>
        private string verifyCodeTip;

        /// <summary>
        /// 是否正在倒计时
        /// </summary>
        private bool isCountingDown;

        /// <summary>
        /// 邀请码
        /// </summary>
        private string inviteCode;
    }
}
