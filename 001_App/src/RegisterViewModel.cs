/*
 * Backs a registration form with three commands: checking whether a user name or e-mail is already
 * taken, sending a verification code to an e-mail or phone typed into one field, and submitting
 * the registration. Field errors go into the shared ValidationRegistry message table. They appear
 * once validation rules are switched on and PropertyChanged is raised for the bound properties.
 * Sending a code runs GetSendVerifyCodeModel, which splits EmailOrTelPhone into Email and
 * TelPhone; within this class only that step fills the two values that RegisterAsync later sends.
 * A countdown tracked by the sended flag blocks repeat sends until it ends.
 */
using ResourceStrings;
using AccountLogin;
using Dialogs2;
using ApiResults;
using VerifyCodeRequests;
using ActivityRecords;
using UUkSCeV3yp0IsxXtbNE;
using App.Text;
using Localization2;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using ValidationRegistryStore;
using ValidationRules;
using Validators;

public class RegisterViewModel : LoginSettings
{
    private string confirmPassword;

    private string verifyCode;

    private string verifyCodeTip;

    /// <summary>
    /// True from the moment a countdown starts until its last tick; while true, SendVerifyCodeAsync
    /// does nothing.
    /// </summary>
    private bool sended;

    /// <summary>
    /// Stored by SetPassword; RegisterAsync refuses to submit without it when the current feature
    /// flags require a password.
    /// </summary>
    private string passwordToken;

    private string email;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RegisterViewModel()
    {
        RegisterCommand = new RelayCommand(RegisterAsync);
        SendVerifyCodeCommand = new RelayCommand(SendVerifyCodeAsync);
        CheckRepetitionCommand = new RelayCommand(CheckRepetitionAsync);
        // The button text starts as the plain "get code" prompt; StartCountdown later replaces it
        // with the remaining seconds.
        verifyCodeTip = StringExtensions.ResolveText(UiStrings.getVerifyCode);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private async Task CheckRepetitionAsync(object parameter)
    {
        // The command parameter names the field to check and must not be null, since ToString is
        // called on it directly.
        string key = parameter.ToString();
        string findType = null;
        if (key == StringTable.Get(5024))
        {
            findType = UserName;
        }

        if (key == StringTable.Get(5030))
        {
            findType = Email;
        }
        else if (key == StringTable.Get(5036))
        {
            findType = TelPhone;
        }

        // Fields shorter than four characters, and keys that match none of the three, are not sent
        // to the server at all.
        if (findType != null && findType.Length >= 4)
        {
            await Task.Run(
                async delegate
                {
                    ApiResult result = await ApiClient.PostAsync(StringTable.Get(42694), findType);
                    // Enabling ValidatesOnTargetUpdated on the error-message rules makes them
                    // re-run when the PropertyChanged raised below refreshes the binding, so the
                    // new registry message is shown.
                    foreach (ValidationRuleBase rule in ValidationRegistry.GetRules())
                    {
                        if (rule is ErrorMessageValidationRule)
                        {
                            rule.ValidatesOnTargetUpdated = true;
                        }
                    }

                    // Non-empty data in the reply means the value already exists; the message is
                    // then "name/e-mail" plus "repeat", otherwise null, which clears an earlier
                    // duplicate error.
                    bool flag = !string.IsNullOrEmpty(((ActivityRecord)result).GetData());
                    if (key == StringTable.Get(5024))
                    {
                        string text = string.Concat(StringExtensions.ResolveText(UiStrings.userName), StringExtensions.ResolveText(UiStrings.repeat));
                        ValidationRegistry.GetMessages()[key] = (flag ? text : null);
                        RaisePropertyChanged(() => UserName);
                    }
                    else if (key == StringTable.Get(5030))
                    {
                        string text2 = string.Concat(StringExtensions.ResolveText(UiStrings.email), StringExtensions.ResolveText(UiStrings.repeat));
                        ValidationRegistry.GetMessages()[key] = (flag ? text2 : null);
                        RaisePropertyChanged(() => Email);
                    }
                });
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetErrorMessage(string message)
    {
        // Passing null clears the message; any other text becomes the error shown on the e-mail
        // field.
        foreach (ValidationRuleBase item in ValidationRegistry.GetRules())
        {
            if (item is ErrorMessageValidationRule)
            {
                item.ValidatesOnTargetUpdated = true;
            }
        }

        // The message goes under the same key as EmailTag, and both EmailOrTelPhone and Email are
        // refreshed, so it shows on whichever of the two is bound.
        ValidationRegistry.GetMessages()[StringTable.Get(5030)] = message;
        RaisePropertyChanged(() => EmailOrTelPhone);
        RaisePropertyChanged(() => Email);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetPassword(string password)
    {
        passwordToken = password;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private async Task RegisterAsync()
    {
        if (!ValidateInput())
        {
            return;
        }

        // A null FeatureFlags.GetCurrent() counts as "password not required".
        if ((FeatureFlags.GetCurrent()?.IsPasswordRequired() ?? false) && string.IsNullOrEmpty(passwordToken))
        {
            return;
        }

        RegisterRequest request = new RegisterRequest();
        request.SetUserName(UserName);
        // The user name is sent as the nickname as well.
        request.SetNickName(UserName);
        request.SetPassword(PassWord);
        request.SetTelPhone(TelPhone);
        request.SetChannel(StringTable.Get(5030));
        request.SetSource(StringTable.Get(28394));
        // The code is upper-cased before sending, so "ab12" goes out as "AB12"; a null code stays
        // null.
        request.SetVerifyCode(VerifyCode?.ToUpper());
        request.SetPasswordToken(passwordToken);
        request.SetEmail(Email);
        RegisterRequest model = request;
        ApiResult restData = await ApiClient.PostAsync(StringTable.Get(42622), model);
        // A null reply counts as failure and goes to the error branch.
        if (restData?.IsSuccess() == true)
        {
            MessageBoxHelper.ShowInfo(StringExtensions.ResolveText(UiStrings.regDoneSucessful));
            // Closed is inherited; setting it after the success message is what ends the form.
            Closed = true;
        }
        else
        {
            MessageBoxHelper.ShowError(restData?.GetMessage());
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private async Task SendVerifyCodeAsync()
    {
        if (!sended)
        {
            SendVerifyCodeRequest emailModel = GetSendVerifyCodeModel();
            if (emailModel != null)
            {
                ApiResult restData = await ApiClient.PostAsync(StringTable.Get(42650), emailModel);
                // The server's message is written to the e-mail field's error slot whether or not
                // the send succeeded.
                SetErrorMessage(restData.GetMessage());
                if (restData.IsSuccess())
                {
                    StartCountdown();
                }
                else
                {
                    MessageBoxHelper.ShowError(restData.GetMessage());
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual SendVerifyCodeRequest GetSendVerifyCodeModel()
    {
        if (string.IsNullOrEmpty(EmailOrTelPhone))
        {
            string text = StringExtensions.ResolveText(UiStrings.emailOrPhone) + StringExtensions.ResolveText(UiStrings.cannotEmpty);
            SetErrorMessage(text);
            return null;
        }

        // Email and TelPhone are decided separately, so input that passes both checks fills both,
        // and each one left unmatched is reset to null.
        bool flag = InputValidator.IsEmail(EmailOrTelPhone);
        if (flag)
        {
            Email = EmailOrTelPhone;
        }
        else
        {
            Email = null;
        }

        if (InputValidator.IsPhoneNumber(EmailOrTelPhone))
        {
            TelPhone = EmailOrTelPhone;
        }
        else
        {
            TelPhone = null;
        }

        if (Email == null && TelPhone == null)
        {
            string text2 = StringExtensions.ResolveText(UiStrings.emailOrPhone) + StringExtensions.ResolveText(UiStrings.formatError);
            SetErrorMessage(text2);
            return null;
        }

        SendVerifyCodeRequest model = new SendVerifyCodeRequest();
        model.SetTarget(EmailOrTelPhone);
        model.SetIsLogin(false);
        model.SetCodeType(1);
        // Target type 1 is used when the input is an e-mail, 2 otherwise, which here means a phone
        // number.
        model.SetTargetType(flag ? 1 : 2);
        return model;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override bool ValidationInfo(ref string error)
    {
        // The base checks run first; if they fail, none of the checks below run.
        if (!base.ValidationInfo(ref error))
        {
            return false;
        }

        if (PassWord != ConfirmPassword)
        {
            error = StringExtensions.ResolveText(UiStrings.passwordsDonotMatch);
        }
        else if (string.IsNullOrEmpty(VerifyCode))
        {
            error = StringExtensions.ResolveText(UiStrings.verifyCode) + StringExtensions.ResolveText(UiStrings.cannotEmpty);
        }
        else if (string.IsNullOrEmpty(EmailOrTelPhone))
        {
            error = StringExtensions.ResolveText(UiStrings.emailOrPhone) + StringExtensions.ResolveText(UiStrings.cannotEmpty);
        }

        // Length and format checks run only when no earlier message was set. For example, a user
        // name of "abc" (3 characters) gives usernameLengthNotMatch, and a password of 16
        // characters gives passwordLengthNotMatch.
        if (string.IsNullOrEmpty(error))
        {
            int length = UserName.Length;
            if (length < 4 || length > 12)
            {
                error = StringExtensions.ResolveText(UiStrings.usernameLengthNotMatch);
            }
            else if (PassWord.Length < 6 || PassWord.Length > 15)
            {
                error = StringExtensions.ResolveText(UiStrings.passwordLengthNotMatch);
            }
            else if (!FormatChecker.IsEmailOrPhone(EmailOrTelPhone))
            {
                error = StringExtensions.ResolveText(UiStrings.emailOrPhone) + StringExtensions.ResolveText(UiStrings.formatError);
            }
        }

        return string.IsNullOrEmpty(error);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool ValidateInput()
    {
        string error = null;
        if (!ValidationInfo(ref error))
        {
            // Unlike CheckRepetitionAsync and SetErrorMessage, this enables every registered rule,
            // not only the error-message ones, before ShowError refreshes the fields.
            foreach (ValidationRuleBase item in ValidationRegistry.GetRules())
            {
                item.ValidatesOnTargetUpdated = true;
            }

            ShowError();
            return false;
        }

        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ShowError()
    {
        // Raising PropertyChanged for each bound field makes the now-enabled rules validate them
        // and show their errors.
        RaisePropertyChanged(() => UserName);
        RaisePropertyChanged(() => PassWord);
        RaisePropertyChanged(() => VerifyCode);
        RaisePropertyChanged(() => ConfirmPassword);
        RaisePropertyChanged(() => Email);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void StartCountdown()
    {
        string timeRetry = StringExtensions.ResolveText(UiStrings.timeRetry);
        // Trace: the tip shows "30" plus the retry text at once. Each one-second tick lowers the
        // count and shows 29, 28 and so on. On the thirtieth tick the count reaches 0, the timer
        // stops, sended becomes false and the prompt returns.
        int total = 30;
        DispatcherTimer valueTimer = new DispatcherTimer();
        valueTimer.Interval = new TimeSpan(0, 0, 0, 1);
        valueTimer.Tick += delegate
        {
            total--;
            if (total <= 0)
            {
                valueTimer.Stop();
                sended = false;
                total = 60;
                VerifyCodeTip = StringExtensions.ResolveText(UiStrings.getVerifyCode);
            }
            else
            {
                VerifyCodeTip = total.ToString() + timeRetry;
                sended = true;
            }
        };
        // Setting sended before Start closes the window in which a second click could send again
        // before the first tick.
        VerifyCodeTip = total.ToString() + timeRetry;
        sended = true;
        valueTimer.Start();
    }

    public ICommand SendVerifyCodeCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set;
    }

    public ICommand CheckRepetitionCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set;
    }

    /// <summary>
    /// Keys of the user name and of the e-mail / phone field: what CheckRepetitionCommand takes and
    /// what the validation registry holds their messages under.
    /// </summary>
    public static string UserNameTag => StringTable.Get(5024);

    public static string EmailTag => StringTable.Get(5030);

    /// <summary>
    /// Email has no change notification of its own; the view sees updates only when
    /// SetErrorMessage, CheckRepetitionAsync or ShowError raise PropertyChanged for it.
    /// </summary>
    public string Email
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return email;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            email = value;
        }
    }

    public string TelPhone
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set;
    }

    /// <summary>
    /// The raw text the user typed; GetSendVerifyCodeModel derives Email and TelPhone from it, and
    /// ValidationInfo checks its format.
    /// </summary>
    public string EmailOrTelPhone
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set;
    }

    /// <summary>
    /// Compared with PassWord in ValidationInfo; the setter raises no notification.
    /// </summary>
    public string ConfirmPassword
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return confirmPassword;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            confirmPassword = value;
        }
    }

    public string VerifyCode
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return verifyCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            verifyCode = value;
            // The property name passed here comes from the string table, not from nameof, so it
            // must stay in step with the binding.
            OnPropertyChanged(StringTable.Get(28202));
        }
    }

    public string VerifyCodeTip
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return verifyCodeTip;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            verifyCodeTip = value;
            // Raising the change is needed because StartCountdown updates this text on every tick.
            OnPropertyChanged(StringTable.Get(28226));
        }
    }
}
