/*
 * Holds the login form state as one shared instance, restored from the login info file when the
 * type is first used, and drives the login, register and forgot-password actions through commands
 * bound to the view. Login validates the fields, posts the credentials to the auth endpoint, and
 * on success either writes this object back to the same file or deletes that file. It then hands
 * the returned user and token to LoginManager, broadcasts a LoginSuccess message and sets Closed.
 * Only the four JsonProperty members are persisted, because the class opts in to serialization.
 */
using App.Text;
using Auth.Verification;
using Diagnostics2;
using Dialogs2;
using WindowManagement;
using Localization2;
using Newtonsoft.Json;
using Startup;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace AccountLogin
{
    /// <summary>
    /// 登录界面
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class LoginSettings : SettingsBase
    {
        /// <summary>
        /// 该类对象
        /// </summary>
        public static LoginSettings Singleton { get; set; }
        static string path = AppPaths.LoginInfo;
        /// <summary>
        /// Runs once, before the type is first used. A missing file or a failed read leaves
        /// Singleton null, so the fallback below gives callers a default instance; read errors are
        /// logged, not thrown.
        /// </summary>
        static LoginSettings()
        {
            if (File.Exists(path))
            {
                try
                {
                    Singleton = FileStorage.DesConfig<LoginSettings>(path, true);
                }
                catch (Exception ex)
                {
                    ErrorReporter.LogError(ex, null);
                }
            }
            if (Singleton == null)
            {
                Singleton = new LoginSettings();
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public LoginSettings()
        {
            // Assigns the backing fields directly, so a fresh instance starts with both flags on
            // without going through the AutoLogin setter.
            rememberpPassword = true;
            autoLogin = true;
            LoginCommand = new RelayCommand(() => LoginAndReportErrors());//点击登录时触发，用于登录页面
            RegisterCommand = new RelayCommand(() => RegisterExecute()); //点击注册时触发
            ForgetPasswordCommand = new RelayCommand(() => ForgetPasswordExecute());//点击忘记密码时触发
        }

        /// <summary>
        /// 点击登录按钮触发的命令
        /// </summary>
        public void Login(bool showError = false)
        {
            // With showError false, every failure returns silently. LoginAndReportErrors passes
            // true, so the button path shows validation and server errors in a message box.
            string error = null;
            if (!ValidationInfo(ref error))
            {
                if (showError)
                    MessageBoxHelper.ShowError(error);
                return;
            }

            LoginRequest data = new LoginRequest();
            data.SetUserName(UserName);
            data.SetPassword(PassWord);
            var result = ApiClient.Post2Api("/api/Auth/login", data);

            if (result.IsSuccess())
            {
                // Saving happens only after a successful login, so the file is rewritten with the
                // credentials just accepted. Unchecking remember removes any file left by an
                // earlier login, and the next static load then falls back to a default instance.
                if (RememberPassWord)
                {
                    FileStorage.SerializeObjectToFile(this, path, true);
                }
                else if (File.Exists(path))
                {
                    File.Delete(path);
                }
                CurrentUserInfo user = JsonHelper.Deserialize<CurrentUserInfo>(result.GetData());
                LoginManager.GetInstance().SetUser(user);
                LoginManager.GetInstance().SetToken(result.GetToken());
                LoginManager.SaveLoginState();
                MessengerHub.GetDefault().Send<bool>(true, "LoginSuccess");
                this.Closed = true;
                // Closed is already set here, so the warning follows a completed login. The task
                // waits 100 ms on a pool thread and then shows the warning without blocking this
                // method.
                if (LoginManager.UserWindowIsOpen())
                {
                    Task.Run(
                    () =>
                    {
                        Thread.Sleep(100);
                        MessageBoxHelper.ShowWarning(StringExtensions.ResolveText(UiStrings.moreThanMaxCount));
                    });
                    return;
                }
            }
            else
            {
                if (showError)
                    MessageBoxHelper.ShowError(result.GetError());
            }
        }

        public void LoginAndReportErrors()
        {
            Login(true);
        }

        /// <summary>
        /// 验证参数是否正确
        /// </summary>
        protected virtual bool ValidationInfo(ref string error)
        {
            // Fields are checked in order, so an empty user name hides an empty password and only
            // the first message is reported. The result is true exactly when no message was built.
            error = string.Empty;
            if (string.IsNullOrEmpty(UserName))
            {
                error = StringExtensions.ResolveText(UiStrings.userName) + StringExtensions.ResolveText(UiStrings.cannotEmpty);
            }
            else if (string.IsNullOrEmpty(PassWord))
            {
                error = StringExtensions.JoinResolved(new string[] { UiStrings.password, UiStrings.cannotEmpty });
            }
            return string.IsNullOrEmpty(error);
        }
        /// <summary>
        /// 点击注册按钮触发的命令
        /// </summary>
        void RegisterExecute()
        {
            WindowManager.ShowDialog(new VerificationWindow());

        }
        /// <summary>
        /// 点击忘记密码按钮触发的命令
        /// </summary>
        void ForgetPasswordExecute()
        {
            WindowManager.ShowDialog(new StartupWindow());
        }

        /// <summary>
        /// 注册命令
        /// </summary>
        public ICommand RegisterCommand { get; set; }
        /// <summary>
        /// 登录命令
        /// </summary>
        public ICommand LoginCommand { get; set; }
        /// <summary>
        /// 忘记密码命令
        /// </summary>
        public ICommand ForgetPasswordCommand { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        [JsonProperty(PropertyName = "UserName")]
        public string UserName
        {
            get { return userName; }
            set { Set(ref userName, value); }
        }

        /// <summary>
        /// 密码
        /// </summary>
        [JsonProperty(PropertyName = "PassWord")]
        public string PassWord
        {
            get { return passWord; }
            set { Set(ref passWord, value); }
        }

        /// <summary>
        /// 是否记住密码
        /// </summary>
        [JsonProperty(PropertyName = "RememberPassWord")]
        public bool RememberPassWord
        {
            get { return rememberpPassword; }
            set { Set(ref rememberpPassword, value); }
        }
        /// <summary>
        /// 是否下次自动登录
        /// </summary>
        [JsonProperty(PropertyName = "AutoLogin")]
        public bool AutoLogin
        {
            get { return autoLogin; }
            set
            {
                Set(ref autoLogin, value);
                // Turning auto login on also turns RememberPassWord on, through its setter;
                // turning it off leaves RememberPassWord as it was.
                if (autoLogin)
                {
                    RememberPassWord = true;
                }
            }
        }

        /// <summary>
        /// 登录窗口是否关闭
        /// </summary>
        public bool? Closed
        {
            // Not persisted, since it has no JsonProperty attribute; Login sets it to true after a
            // successful login.
            get { return closed; }
            set { Set(ref closed, value); }
        }

        string userName;
        string passWord;
        bool rememberpPassword;
        bool autoLogin;
        bool? closed;
    }
}
