using System.Security.Principal;

namespace Elevation
{
    public class AdminChecker
    {
        public static bool IsRunningAsAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
