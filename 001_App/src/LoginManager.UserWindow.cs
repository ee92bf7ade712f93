using System.Linq;
using System.Windows;

public partial class LoginManager
{
    public static bool UserWindowIsOpen() => Application.Current?.Dispatcher.Invoke(() => Application.Current.Windows.OfType<App.UserInfo.UserInfoWindow>().Any()) == true;
}
