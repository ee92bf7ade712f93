using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using ThemeManagement;
using WindowAnimations;
using AppContext = AppSettingsContext.AppContext;
using Application = System.Windows.Application;

namespace WindowManagement
{
    /// <summary>
    /// The main window goes to the tray icon instead of closing, and comes back from it; the tray
    /// icon's menu ends the program.
    /// </summary>
    public partial class WindowManager
    {
        /// <summary>
        /// Gives a newly made main window the colours of the theme in use.
        /// </summary>
        public void UpdateColor()
        {
            ThemeService.ApplyTheme(ThemeService.CurrentTheme ?? ThemeService.GetDefaultTheme());
        }

        /// <summary>
        /// Hides the main window (after its hide animation when animations are on) and shows the
        /// tray icon that brings it back.
        /// </summary>
        public async Task AddMainInstanceAsync(Window window)
        {
            if (notifyIcon == null)
            {
                notifyIcon = new NotifyIcon();
                notifyIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
                notifyIcon.MouseClick += (sender, e) =>
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        WindowActivateState(window);
                    }
                };
                // The main window never closes itself (MainWindow2.OnClosing), so the program ends here.
                notifyIcon.ContextMenuStrip = new ContextMenuStrip();
                notifyIcon.ContextMenuStrip.Items.Add(Localization2.UiStrings.menuExit, null, (sender, e) => { notifyIcon.Dispose(); Application.Current.Shutdown(); });
            }
            notifyIcon.Visible = true;
            var storyboard = AppContext.GetInstance().GetSettings().IsAnimationEnabled()
                ? WindowAnimator.HideWindow(window, WindowAnimator.DefaultAnimation)
                : null;
            if (storyboard != null)
            {
                var done = new TaskCompletionSource<bool>();
                storyboard.Completed += (sender, e) => done.TrySetResult(true);
                storyboard.Begin(window);
                await done.Task;
            }
            window.Hide();
        }

        public static void OpenWindow(Window window) => ShowWindow(window);

        /// <summary>
        /// Shows and activates the given window, or the main window when null; its show animation
        /// undoes the hide animation.
        /// </summary>
        public static void WindowActivateState(Window window)
        {
            window = window ?? Application.Current?.MainWindow;
            if (window == null)
            {
                return;
            }
            window.Show();
            if (AppContext.GetInstance().GetSettings().IsAnimationEnabled())
            {
                WindowAnimator.ShowWindow(window, WindowAnimator.DefaultAnimation)?.Begin(window);
            }
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }
            window.Activate();
        }
    }
}
