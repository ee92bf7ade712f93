using System.Windows.Forms;

namespace WindowManagement
{
    /// <summary>
    /// The tray icon beside the program's windows.
    /// </summary>
    public partial class WindowManager
    {
        public static WindowManager Singleton { get; } = new WindowManager();

        private NotifyIcon notifyIcon;

        /// <summary>
        /// The tray icon that the window animations move to and from; null while there is none.
        /// </summary>
        public NotifyIcon GetNotifyIcon() => notifyIcon;
    }
}
