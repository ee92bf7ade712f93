using System.Linq;
using System.Windows;

namespace WindowManagement
{
    /// <summary>
    /// The hotkey commands that show or hide the program's windows, and a window's placement.
    /// </summary>
    public partial class WindowManager
    {
        /// <summary>
        /// Shows and activates the window (by default the main window), or hides it when it is the
        /// active one.
        /// </summary>
        public static void ToggleFirstWindow(Window window) => Toggle(window ?? Application.Current?.MainWindow);

        /// <summary>
        /// The same for the second open window of the program (by default).
        /// </summary>
        public static void ToggleSecondWindow(Window window) => Toggle(window ?? Application.Current?.Windows.Cast<Window>().Skip(1).FirstOrDefault());

        /// <summary>
        /// With owned, the window belongs to the main window and opens centred on it.
        /// </summary>
        public static void SetWindowTheme(Window window, bool owned)
        {
            Window owner = Application.Current?.MainWindow;
            if (owned && owner != null && owner != window && owner.IsVisible)
            {
                window.Owner = owner;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }

        private static void Toggle(Window window)
        {
            if (window == null)
            {
                return;
            }
            if (window.IsVisible && window.IsActive)
            {
                window.Hide();
                return;
            }
            // Shown as the tray icon shows it, so its show animation undoes a hide animation.
            WindowActivateState(window);
        }
    }
}
