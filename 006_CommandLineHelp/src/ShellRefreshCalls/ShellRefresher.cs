using ShellNotifications;

namespace ShellRefreshCalls
{
    public class ShellRefresher
    {
        public static void Vy0S3SkDB8() => ShellNotifier.RefreshAll();
    }
}
