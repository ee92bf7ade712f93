using System.Windows;
using Dialogs2;

namespace App.Launching
{
    public class AppLauncher
    {
        /// <summary>
        /// No rule (no update description loaded) leaves the start as it is.
        /// </summary>
        public static void ApplyRule(LaunchRule rule)
        {
            if (rule != null && !string.IsNullOrEmpty(rule.Notice))
            {
                fR0mfObegZ(rule.Notice, null, rule.Exit);
            }
        }

        /// <summary>
        /// Shows the message; with exit set the program closes once it is read.
        /// </summary>
        public static void fR0mfObegZ(string message, string caption, bool exit)
        {
            MessageBoxHelper.Show(message, caption ?? string.Empty);
            if (exit)
            {
                Application.Current?.Dispatcher.Invoke(() => Application.Current.Shutdown());
            }
        }
    }
}
