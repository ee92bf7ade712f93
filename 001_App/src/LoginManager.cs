using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Session;

/// <summary>
/// Who is signed in: the user and token the account service gave at sign-in. The state is kept
/// in a file, so the next start and other running instances see the same sign-in, and handed to
/// Common's UserSession, which every web call carries.
/// </summary>
public class LoginManager
{
    private static readonly LoginManager instance = new LoginManager();

    private CurrentUserInfo user;

    private string token;

    private object userImage;

    private static string StatePath => Path.Combine(AppPaths.DataDirectory, "session.json");

    public static LoginManager GetInstance() => instance;

    public static LoginManager Instance() => instance;

    public static LoginManager GetCurrent() => instance;

    public static LoginManager dmGW9gIMJn() => instance;

    /// <summary>
    /// Reads the saved sign-in; a missing or unreadable file leaves no one signed in.
    /// </summary>
    public static void Load()
    {
        LoginState saved = null;
        try
        {
            saved = FileStorage.Load<LoginState>(StatePath, true);
        }
        catch (Exception ex)
        {
            Diagnostics2.ErrorReporter.LogError(ex, null);
        }
        UserSession.Singleton = new UserSession();
        instance.SetUser(saved?.User);
        instance.SetToken(saved?.Token);
        instance.userImage = null;
    }

    public static void SaveLoginState()
    {
        FileStorage.Save(new LoginState { User = instance.user, Token = instance.token }, StatePath, true);
    }

    /// <summary>
    /// Reads the sign-in another instance may have saved; true when someone is signed in now.
    /// </summary>
    public static bool RefreshLogin()
    {
        Load();
        return instance.GetCurrentUser() != null;
    }

    public static bool UserWindowIsOpen() => Application.Current?.Dispatcher.Invoke(() => Application.Current.Windows.OfType<App.UserInfo.UserInfoWindow>().Any()) == true;

    public void SetUser(CurrentUserInfo value)
    {
        user = value;
        UserSession.Singleton.CurrentUser = value == null ? null : new SessionUser { UserId = value.UserId };
    }

    public void SetToken(string value)
    {
        token = value;
        UserSession.Singleton.Token = value;
    }

    public CurrentUserInfo GetCurrentUser() => user;

    public CurrentUserInfo GetUserInfo() => GetCurrentUser();

    public CurrentUserInfo GetStateInfo() => GetCurrentUser();

    public CurrentUserInfo ONiWGav0aW() => GetCurrentUser();

    public LoginManager GetLoginInfo() => this;

    public ImageSource GetUserImage() => (ImageSource)userImage;

    public void SetUserImage(ImageSource value) => userImage = value;

    /// <summary>
    /// The uploaded avatar becomes the user's picture.
    /// </summary>
    public void UpdateIcon(string path) => user.AvatarUrl = path;

    public void Logout()
    {
        SetUser(null);
        SetToken(null);
        userImage = null;
        SaveLoginState();
    }

    private class LoginState
    {
        public CurrentUserInfo User { get; set; }

        public string Token { get; set; }
    }
}
