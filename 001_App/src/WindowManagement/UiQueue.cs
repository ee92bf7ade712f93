using System;
using System.Windows;

namespace WindowManagement
{
    /// <summary>
    /// Runs work on the UI thread and waits for it.
    /// </summary>
    public class UiQueue
    {
        public static void RunOnUiThread(Action action)
        {
            Application app = Application.Current;
            if (app == null || app.Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                app.Dispatcher.Invoke(action);
            }
        }
    }
}
