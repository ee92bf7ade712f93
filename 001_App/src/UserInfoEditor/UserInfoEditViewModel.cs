/*
 * Backs the personal-information dialog. It loads the logged-in user's profile and avatar from
 * LoginManager and lists the user's registered machines. From there the user can remove a machine,
 * pick a new avatar, change the e-mail or phone number through a verification code, and save
 * nickname and signature changes on OK. UserInfo is built by serializing the session user info to
 * JSON and deserializing it as an ImageViewModel, and session fields are assigned only after a
 * server call succeeds. The contact editor is a SessionWindow that uses this same view model as
 * its DataContext: ShowEditDialog picks e-mail or phone mode through the two Visibility
 * properties, SendVerifyCode requests a code and starts a countdown, and UpdateContact submits
 * that code. Field errors are written into ValidationRegistry's message dictionary under
 * string-table keys, and a property change is then raised so that ErrorMessageValidationRule
 * bindings check the fields again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using App.Caching;
using App.IconPicker;
using App.Imaging;
using App.Session;
using App.Text;
using Bootstrap;
using DialogViewModels;
using Dialogs2;
using VerifyCodeRequests;
using WindowManagement;
using Localization2;
using ResourceStrings;
using UUkSCeV3yp0IsxXtbNE;
using ValidationRegistryStore;
using ValidationRules;
using Validators;

namespace UserInfoEditor
{
    /// <summary>
    /// 个人信息dlg viewmodel
    /// </summary>
    public class UserInfoEditViewModel : DialogViewModel
    {
        /// <summary>
        /// Bootstrapper.Initialize is called before imageBaseUrl is built from
        /// FeatureFlags.ServerUrl plus a string-table entry. The result is kept for the whole
        /// process and used by ResolveImagePath.
        /// </summary>
        static UserInfoEditViewModel()
        {
            Bootstrapper.Initialize();
            imageBaseUrl = FeatureFlags.ServerUrl + StringTable.Get(29534);
        }

        /// <summary>
        /// Fills the session's avatar cache only when a user is logged in and no image is cached
        /// yet. A non-empty AvatarUrl goes through LoadImage, and otherwise the placeholder is
        /// stored. Once an image is cached, later calls do nothing.
        /// </summary>
        public static void LoadUserImage()
        {
            CurrentUserInfo info = LoginManager.GetInstance().GetUserInfo();
            if (info != null)
            {
                if (LoginManager.GetInstance().GetUserImage() == null)
                {
                    ImageSource imageSource = null;
                    string url = info.AvatarUrl;
                    if (!string.IsNullOrEmpty(url))
                    {
                        imageSource = LoadImage(url);
                    }
                    else
                    {
                        imageSource = DefaultImage();
                    }
                    LoginManager.GetInstance().SetUserImage(imageSource);
                }
            }
        }

        public static ImageSource DefaultImage(bool broken = false)
        {
            // A new BitmapImage is built from a string-table URI on every call, so callers never
            // share an instance.
            ImageSource imageSource = new BitmapImage(new Uri(StringTable.Get(29284), UriKind.RelativeOrAbsolute));
            return imageSource;
        }

        /// <summary>
        /// Turns an avatar reference into an image. An empty reference gives the placeholder. Any
        /// other value is resolved by ResolveImagePath: if the result is an existing local file, it
        /// is decoded from a FileStream, and otherwise the string is used as a URI.
        /// </summary>
        public static ImageSource LoadImage(string url)
        {
            BitmapImage bitmapImage = null;
            if (string.IsNullOrEmpty(url))
            {
                return DefaultImage();
            }
            url = ResolveImagePath(url);
            if (System.IO.File.Exists(url))
            {
                try
                {
                    // 创建文件流
                    bitmapImage = new BitmapImage();
                    // FileShare.ReadWrite lets the file open even while other handles with read or
                    // write access are open on it.
                    FileStream fileStream = new FileStream(url, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                    // BitmapImage only accepts StreamSource between BeginInit and EndInit, so
                    // these three calls must stay in this order.
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = fileStream;
                    bitmapImage.EndInit();
                }
                catch (Exception)
                {
                    // Any failure while opening or decoding the local file falls back to the
                    // placeholder image instead of throwing.
                    return DefaultImage(true);
                }
            }
            else
            {
                // For a path that is not a local file, such as the download URL returned by
                // ResolveImagePath, WPF loads the image from the URI itself.
                bitmapImage = new BitmapImage(new Uri(url, UriKind.RelativeOrAbsolute));
            }
            return bitmapImage;
        }

        /// <summary>
        /// Server prefix for avatar downloads, assigned once in the static constructor.
        /// </summary>
        private static string imageBaseUrl;

        /// <summary>
        /// 虚拟路径转真实路径
        /// </summary>
        private static string ResolveImagePath(string url)
        {
            // The local path comes from IconPickerWindow.BuildIconFilePath and not from url. When
            // that file exists, its path is returned and url is not used at all; url is only
            // appended to the download address when the file is missing.
            string str = IconPickerWindow.BuildIconFilePath();
            if (!System.IO.File.Exists(str))
            {
                string downLoadUrl = imageBaseUrl + StringTable.Get(29372) + url, savePath = str;
                // The download runs on the thread pool and is not awaited. This call therefore
                // returns the remote URL at once, so LoadImage reads it as a URI while the file is
                // being saved to savePath for later calls.
                Task.Run(async () =>
                {
                    await HttpDownloader.DownloadFileAsync(downLoadUrl, savePath, 81920, null, default(CancellationToken), 20d);
                });
                str = downLoadUrl;
            }
            return str;
        }

        public ImageSource Image
        {
            get;
            private set;
        }

        /// <summary>
        /// 更新头像
        /// </summary>
        private void UpdateImage(string url)
        {
            // The image is also pushed into the session cache, so LoadUserImage will not load it
            // again. The change notification uses a property name taken from the string table.
            this.Image = UserInfoEditViewModel.LoadImage(url);
            LoginManager.GetInstance().SetUserImage(Image);
            RaisePropertyChanged(StringTable.Get(5486));
        }

        public ImageViewModel UserInfo
        {
            get;
            private set;
        }

        public ObservableCollection<CacheItem> MachineList
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the editable copy of the profile, fills the machine list, wires the commands and
        /// sets the initial code-button text.
        /// </summary>
        public UserInfoEditViewModel()
        {
            Bootstrapper.Initialize();
            CurrentUserInfo info = LoginManager.GetInstance().GetUserInfo();
            Image = LoginManager.GetInstance().GetUserImage();
            // The JSON round trip maps the session's CurrentUserInfo onto the ImageViewModel type
            // that the dialog binds to.
            string str = JsonHelper.Serialize(info, false);
            UserInfo = JsonHelper.Deserialize<ImageViewModel>(str);
            // An avatar is loaded from AvatarUrl only when the session has none cached;
            // UpdateImage also stores it back in the session.
            if (Image == null)
            {
                UpdateImage(UserInfo.AvatarUrl);
            }
            MachineList = new ObservableCollection<CacheItem>();
            List<MachineDto> list = UserInfo.Machines;
            if (list != null)
            {
                // Num is each machine's 1-based position in the list: the first machine gets 1 and
                // the third gets 3.
                int index = 0;
                foreach (var item in list)
                {
                    index++;
                    CacheItem model = null;
                    // When a machine carries a JSON payload, it seeds the CacheItem. Name, key and
                    // creation time are then always taken from the MachineDto and overwrite
                    // whatever the payload held.
                    if (!string.IsNullOrEmpty(item.GetJson()))
                    {
                        model = JsonHelper.Deserialize<CacheItem>(item.GetJson());
                    }
                    else
                    {
                        model = new CacheItem();
                    }
                    model.SetName(item.GetName());
                    model.UpdateKey(item.GetKey());
                    model.CreateTime = item.GetCreateTime();
                    model.Num = index;
                    MachineList.Add(model);
                }
            }
            // DeleteCommand, UpdateCommand and CheckRepetitionCommand use their command parameter;
            // the other three commands ignore it.
            DeleteCommand = new RelayCommand(DeleteMachine);
            UpdateImageCommand = new RelayCommand(SelectImage);
            UpdateCommand = new RelayCommand(ShowEditDialog);
            UpdateInfoCommand = new RelayCommand(UpdateContact);
            SendVerifyCodeCommand = new RelayCommand(SendVerifyCode);
            CheckRepetitionCommand = new RelayCommand(CheckRepetition);
            // The code button starts with the "get verify code" label, which StartCountdown later
            // replaces with the remaining seconds.
            verifyCodeTip = StringExtensions.ResolveText(UiStrings.getVerifyCode);
        }

        /// <summary>
        /// 移除机器
        /// </summary>
        private void DeleteMachine(object a)
        {
            // A null parameter or one that is not a CacheItem is ignored.
            var item = a as CacheItem;
            if (item != null)
            {
                // Only removing the machine this program runs on asks for confirmation, and any
                // answer other than Yes cancels. Other machines are removed without a prompt.
                bool isLocalMachine = item.GetMachineId() == LocalMachine.GetCurrent().GetMachineId();
                if (isLocalMachine && MessageBoxHelper.Confirm(StringExtensions.ResolveText(UiStrings.askRemoveMachine)) != MessageBoxResult.Yes)
                {
                    return;
                }
                // Only the machine's key is sent. The item leaves MachineList only when the server
                // reports success; otherwise the server's message is shown and the list is
                // unchanged.
                var paramsModel = new MachineDto();
                paramsModel.SetKey(item.GetKey());
                var res = ApiClient.Post(StringTable.Get(29396), paramsModel);
                if (res.IsSuccess())
                {
                    /*成功*/
                    MachineList.Remove(item);
                    return;
                }
                /*服务器错误*/
                MessageBoxHelper.ShowError(res.GetMessage());
            }
        }

        /// <summary>
        /// 更新头像
        /// </summary>
        private void SelectImage()
        {
            // The picker reports through completedCallback whether the user made a choice.
            WindowManager.Show(new IconPickerWindow { completedCallback = OnImageSelected });
        }

        private void OnImageSelected(bool selected)
        {
            if (selected)
            {
                // The new URL is read from the session user info, not from the picker. It then
                // refreshes the displayed image and the dialog's copy of AvatarUrl.
                string url = LoginManager.GetInstance().GetUserInfo().AvatarUrl;
                /*显示图片*/
                UpdateImage(url);
                UserInfo.AvatarUrl = url;
            }
        }

        /// <summary>
        /// 显示框
        /// </summary>
        private void ShowEditDialog(object obj)
        {
            // A parameter equal to EmailUpdateTag opens e-mail mode. Anything else, null included,
            // opens phone mode.
            if (obj?.ToString() == StringTable.Get(5024))
            {
                EmailVisibility = Visibility.Visible;
                PhoneVisibility = Visibility.Collapsed;
            }
            else
            {
                EmailVisibility = Visibility.Collapsed;
                PhoneVisibility = Visibility.Visible;
            }
            // Both fields are prefilled from the stored values and any old code is cleared before
            // the window opens.
            Email = UserInfo.Email;
            TelPhone = UserInfo.TelPhone;
            VerifyCode = null;
            // A new window is created on every call. Its reference is kept in editWindow so that
            // UpdateContact can close it after a successful change.
            editWindow = new SessionWindow();
            editWindow.DataContext = this;
            WindowManager.Show(editWindow);
        }

        /// <summary>
        /// 删除机器
        /// </summary>
        public ICommand DeleteCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 更新图片
        /// </summary>
        public ICommand UpdateImageCommand
        {
            get;
            set;
        }

        public ICommand UpdateCommand
        {
            get;
            set;
        }

        /// <summary>
        /// The update command's parameter for the e-mail address (any other edits the phone).
        /// </summary>
        public static string EmailUpdateTag => StringTable.Get(5024);

        private string verifyCode;

        /// <summary>
        /// 验证码
        /// </summary>
        public string VerifyCode
        {
            get
            {
                return verifyCode;
            }
            set
            {
                verifyCode = value;
                // The notified property name comes from the string table, so it must match the
                // bound property name for the view to refresh.
                OnPropertyChanged(StringTable.Get(28202));
            }
        }

        private string verifyCodeTip;

        /// <summary>
        /// 验证码提示
        /// </summary>
        public string VerifyCodeTip
        {
            get
            {
                return verifyCodeTip;
            }
            set
            {
                verifyCodeTip = value;
                OnPropertyChanged(StringTable.Get(28226));
            }
        }

        /// <summary>
        /// True while the resend countdown runs; SendVerifyCode returns early while it is set.
        /// </summary>
        private bool isCountingDown;
        private System.Windows.Window editWindow;

        public ICommand SendVerifyCodeCommand
        {
            get;
            set;
        }

        public ICommand UpdateInfoCommand
        {
            get;
            set;
        }

        public ICommand CheckRepetitionCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        private async Task SendVerifyCode()
        {
            // Repeated clicks during the countdown are ignored. Invalid input is already flagged
            // on the field by ValidateInput, so the method simply returns in that case.
            if (isCountingDown)
            {
                return;
            }
            var paramsModel = ValidateInput();
            if (paramsModel == null)
            {
                return;
            }
            paramsModel.SetIsRegister(false);
            paramsModel.SetCodeType(3);
            // Whatever message the server returns, success or not, is written as the error text of
            // the field currently shown. The countdown starts only when the call succeeds.
            var res = await ApiClient.PostAsync(StringTable.Get(42650), paramsModel);
            string text = res.GetMessage();
            SetFieldError(text, EmailVisibility == Visibility.Visible);
            if (res.IsSuccess())
            {
                /*开始倒计时*/
                StartCountdown();
            }
        }

        private string email;
        public string Email { get => email; set => email = value; }
        private string telPhone;
        private Visibility emailVisibility;
        public string TelPhone { get => telPhone; set => telPhone = value; }
        private Visibility phoneVisibility;
        public Visibility EmailVisibility { get => emailVisibility; set => emailVisibility = value; }
        public Visibility PhoneVisibility { get => phoneVisibility; set => phoneVisibility = value; }

        /// <summary>
        /// 邮箱/手机号 重复性验证
        /// </summary>
        private async Task CheckRepetition(object tag)
        {
            // The tag picks which value to check against three string-table keys. If the tag
            // matches none of them, or the value is null or shorter than 4 characters (for example
            // "abc"), no server call is made.
            var key = tag.ToString();
            string findType = null;
            if (key == StringTable.Get(5024))
            {
                findType = UserInfo.UserName;
            }
            if (key == StringTable.Get(5030))
            {
                findType = Email;
            }
            else if (key == StringTable.Get(5036))
            {
                findType = TelPhone;
            }
            if (findType == null || findType.Length < 4)
            {
                return;
            }
            // The server call and the registry updates run inside a thread-pool task.
            await Task.Run(async () =>
            {
                var res = await ApiClient.PostAsync(StringTable.Get(42694), findType);
                // Turning on ValidatesOnTargetUpdated for each ErrorMessageValidationRule makes
                // those rules run again when the property change below updates the bound target.
                List<ValidationRuleBase> list = ValidationRegistry.GetRules();
                foreach (ValidationRuleBase rule in list)
                {
                    if (rule is ErrorMessageValidationRule)
                    {
                        rule.ValidatesOnTargetUpdated = true;
                    }
                }
                // Any non-empty Data in the response counts as a duplicate. The key's message is
                // then set to "<field name> + repeat" text, or to null to clear an earlier
                // duplicate error.
                bool repetition = !string.IsNullOrEmpty(res.GetData());
                if (key == StringTable.Get(5024))
                {
                    var text = StringExtensions.ResolveText(UiStrings.userName) + StringExtensions.ResolveText(UiStrings.repeat);
                    ValidationRegistry.GetMessages()[key] = repetition ? text : null;
                    RaisePropertyChanged(() => Email);
                }
                else if (key == StringTable.Get(5030))
                {
                    var text = StringExtensions.ResolveText(UiStrings.email) + StringExtensions.ResolveText(UiStrings.repeat);
                    ValidationRegistry.GetMessages()[key] = repetition ? text : null;
                    RaisePropertyChanged(() => Email);
                }
                else if (key == StringTable.Get(5036))
                {
                    var text = StringExtensions.ResolveText(UiStrings.telPhone) + StringExtensions.ResolveText(UiStrings.repeat);
                    ValidationRegistry.GetMessages()[key] = repetition ? text : null;
                    RaisePropertyChanged(() => TelPhone);
                }
            });
        }

        /// <summary>
        /// Stores text as the error for the e-mail key or the phone key, then raises the matching
        /// property change. A null text clears that field's error.
        /// </summary>
        public void SetFieldError(string text, bool isEmail)
        {
            List<ValidationRuleBase> list = ValidationRegistry.GetRules();
            foreach (ValidationRuleBase rule in list)
            {
                if (rule is ErrorMessageValidationRule)
                {
                    rule.ValidatesOnTargetUpdated = true;
                }
            }
            if (isEmail)
            {
                ValidationRegistry.GetMessages()[StringTable.Get(5030)] = text;
                RaisePropertyChanged(() => Email);
                return;
            }
            ValidationRegistry.GetMessages()[StringTable.Get(5036)] = text;
            RaisePropertyChanged(() => TelPhone);
        }

        /// <summary>
        /// 验证邮箱/手机号
        /// </summary>
        private SendVerifyCodeRequest ValidateInput()
        {
            // E-mail mode: an empty value gives "cannot be empty", a non-empty invalid value gives
            // "format error", and a valid value gives a request with account type 1. Phone mode
            // works the same way with type 2. The text is always written back, so a valid value
            // clears the old error. If neither mode is visible, null is returned and no error is
            // touched.
            SendVerifyCodeRequest request = null;
            string text = null;
            if (EmailVisibility == Visibility.Visible)
            {
                if (string.IsNullOrEmpty(Email))
                {
                    text = StringExtensions.ResolveText(UiStrings.email) + StringExtensions.ResolveText(UiStrings.cannotEmpty);
                }
                if (string.IsNullOrEmpty(text))
                {
                    if (InputValidator.IsEmail(Email))
                    {
                        request = new SendVerifyCodeRequest();
                        request.SetAccount(Email);
                        request.SetAccountType(1);
                    }
                    else
                    {
                        text = StringExtensions.ResolveText(UiStrings.email) + StringExtensions.ResolveText(UiStrings.formatError);
                    }
                }
                SetFieldError(text, true);
            }
            else if (PhoneVisibility == Visibility.Visible)
            {
                if (string.IsNullOrEmpty(TelPhone))
                {
                    text = StringExtensions.ResolveText(UiStrings.telPhone) + StringExtensions.ResolveText(UiStrings.cannotEmpty);
                }
                if (string.IsNullOrEmpty(text))
                {
                    if (InputValidator.IsPhone(TelPhone))
                    {
                        request = new SendVerifyCodeRequest();
                        request.SetAccount(TelPhone);
                        request.SetAccountType(2);
                    }
                    else
                    {
                        text = StringExtensions.ResolveText(UiStrings.telPhone) + StringExtensions.ResolveText(UiStrings.formatError);
                    }
                }
                SetFieldError(text, false);
            }
            return request;
        }

        /// <summary>
        /// 开始获取验证码
        /// </summary>
        private void StartCountdown()
        {
            // The tip shows 30 plus the suffix at once. Each one-second tick lowers it: 29, 28 and
            // so on. At 0 the timer stops, the guard is cleared and the original label comes back,
            // so a resend is blocked for about 30 seconds.
            var timeRetry = StringExtensions.ResolveText(UiStrings.timeRetry);
            var total = 30;
            // A DispatcherTimer raises Tick on the dispatcher thread that created it, so the tip
            // updates run on that thread.
            var valueTimer = new DispatcherTimer();
            valueTimer.Interval = new TimeSpan(0, 0, 0, 1, 0);
            valueTimer.Tick += (sender, e) =>
            {
                total--;
                if (total <= 0)
                {
                    valueTimer.Stop();
                    this.isCountingDown = false;
                    total = 60;
                    this.VerifyCodeTip = StringExtensions.ResolveText(UiStrings.getVerifyCode);
                    return;
                }
                this.VerifyCodeTip = string.Concat(total.ToString(), timeRetry);
                // The guard flag is set from the start onward and cleared only when the
                // countdown ends.
                this.isCountingDown = true;
            };
            VerifyCodeTip = total.ToString() + timeRetry;
            this.isCountingDown = true;
            valueTimer.Start();
        }

        private void UpdateContact()
        {
            // The code must be present before the contact value is checked again. ValidateInput
            // rebuilds the account request from the current field rather than reusing the earlier
            // one.
            if (string.IsNullOrEmpty(VerifyCode))
            {
                MessageBoxHelper.ShowError(StringExtensions.ResolveText(UiStrings.verifyCode) + StringExtensions.ResolveText(UiStrings.cannotEmpty));
                return;
            }
            var sendRequest = ValidateInput();
            if (sendRequest == null)
            {
                return;
            }
            // Account data is copied into a ValidateCodeRequest, and the entered code is
            // upper-cased before it is sent.
            var paramsModel = JsonHelper.ConvertTo<ValidateCodeRequest>(sendRequest);
            paramsModel.SetCode(VerifyCode?.ToUpper());
            paramsModel.SetUserId(UserInfo.UserId);
            var res = ApiClient.Post(StringTable.Get(29426), paramsModel);
            // After success, the dialog copy and the session info both get the new account value
            // for the mode shown. UserInfo raises its own change so the main dialog refreshes, and
            // then the edit window closes.
            if (res.IsSuccess())
            {
                /*保存*/
                var info = LoginManager.GetInstance().GetUserInfo();
                if (EmailVisibility == Visibility.Visible)
                {
                    UserInfo.Email = paramsModel.GetAccount();
                    info.Email = paramsModel.GetAccount();
                    UserInfo.RaisePropertyChanged(() => UserInfo.Email);
                }
                else if (PhoneVisibility == Visibility.Visible)
                {
                    UserInfo.TelPhone = paramsModel.GetAccount();
                    info.TelPhone = paramsModel.GetAccount();
                    UserInfo.RaisePropertyChanged(() => UserInfo.TelPhone);
                }
                editWindow.Close();
                /*更新成功*/
                ShowUpdateSuccess();
                return;
            }
            /*服务器错误*/
            MessageBoxHelper.ShowError(res.GetMessage());
        }

        /// <summary>
        /// 提示更新成功
        /// </summary>
        private void ShowUpdateSuccess()
        {
            MessageBoxHelper.ShowInfo(StringExtensions.ResolveText(UiStrings.update) + StringExtensions.ResolveText(UiStrings.sucessful));/*更新成功*/
        }

        /// <summary>
        /// A server call is made only when the nickname or signature differs from the session
        /// values; otherwise OK goes straight to the base action.
        /// </summary>
        protected override void OnOkAction()
        {
            var info = LoginManager.GetInstance().GetUserInfo();
            if (UserInfo.NickName != info.NickName || UserInfo.Signature != info.Signature)
            {
                var request = new RegisterRequest();
                request.SetUserId(UserInfo.UserId);
                request.SetNickName(UserInfo.NickName);
                request.SetSignature(UserInfo.Signature);
                request.SetUserName(UserInfo.UserName);
                // The stored contact values are sent along with the profile, so unverified edit
                // field values are never saved here.
                request.SetTelPhone(UserInfo.TelPhone);
                request.SetEmail(UserInfo.Email);
                var res = ApiClient.Post(StringTable.Get(29494), request);
                // The session values are updated and base.OnOkAction is called only on success. On
                // failure the server message is shown and the base action is skipped.
                if (res.IsSuccess())
                {
                    info.NickName = UserInfo.NickName;
                    info.Signature = UserInfo.Signature;
                    base.OnOkAction();
                    ShowUpdateSuccess();
                    return;
                }
                /*服务器错误*/
                MessageBoxHelper.ShowError(res.GetMessage());
                return;
            }
            base.OnOkAction();
        }
    }
}
