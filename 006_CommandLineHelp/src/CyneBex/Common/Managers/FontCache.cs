using ShellNotifications;

namespace CyneBex.Common.Managers
{
    public class FontCache
    {
        /// <summary>
        /// A newly enabled overlay scope shows only once Explorer reloads its handlers.
        /// </summary>
        public static void EnsureUniqueGuid() => ShellNotifier.RefreshAll();
    }
}
