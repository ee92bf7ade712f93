using System.Threading.Tasks;
using LicenseHelper;
using UpdateService;

/// <summary>
/// What the signed-in user may use: the licence rules of the update description, which the server gives for
/// the session whose token the request carries.
/// </summary>
public static class UserControlManager
{
    public static Task RefreshAsync() => Task.Run(() => UpdateStore.VrPT8mmFnR(UpdateManager.LoadUpdateResponse()?.hZWN8nY62Ff()));

    /// <summary>
    /// After a sign-out the rules are those the server gives without a session.
    /// </summary>
    public static Task LogoutAsync() => RefreshAsync();
}
