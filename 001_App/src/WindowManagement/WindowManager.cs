using System.Windows;
using System.Windows.Interop;

namespace WindowManagement
{
    /// <summary>
    /// Shows the program's dialogs over its main window.
    /// </summary>
    public partial class WindowManager
    {
        public static bool? ShowDialog(Window window)
        {
            Window owner = Application.Current?.MainWindow;
            if (window.Owner == null && owner != null && owner != window && owner.IsVisible)
            {
                window.Owner = owner;
            }
            return window.ShowDialog();
        }

        /// <summary>
        /// The windows opened this way close themselves through DialogResult, so they are shown as
        /// dialogs too.
        /// </summary>
        public static void Show(Window window) => ShowDialog(window);

        public static bool? ShowModal(Window window) => ShowDialog(window);

        public static void ShowWindow(Window window) => ShowDialog(window);

        public static IntPtr GetHandle(Window window) => new WindowInteropHelper(window).Handle;

        public static IntPtr GetWindowHandle(Window window) => GetHandle(window);
    }
}
