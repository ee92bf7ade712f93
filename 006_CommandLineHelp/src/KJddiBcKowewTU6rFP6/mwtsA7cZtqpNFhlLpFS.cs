using ShellNotifications;

namespace KJddiBcKowewTU6rFP6
{
    public class mwtsA7cZtqpNFhlLpFS
    {
        public static void Vy0S3SkDB8() => ShellNotifier.RefreshAll();
    }
}
