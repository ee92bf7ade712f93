using ShellNotifications;

namespace ShellRefreshCalls
{
    public class ShellRefresher
    {
        public static void RefreshShell() => ShellNotifier.RefreshAll();
    }
}
