/*
 * Shows a draggable login window whose DataContext is the shared LoginSettings singleton, with the
 * window's close state bound to that object's Closed property through CloseWindowBehavior.
 * Clicking login disables and relabels the button, then runs LoginAndReportErrors on a thread-pool
 * thread. Whatever the outcome, the button is restored on the UI thread afterwards.
 */
using System;
using System.Threading.Tasks;

namespace Auth.Login
{
    public partial class LoginWindow
    {
        private AccountLogin.LoginSettings loginSettings;
        public LoginWindow()
        {
            loginSettings = AccountLogin.LoginSettings.Singleton;
            InitializeComponent();
            // The settings object is shared, so Closed is reset before binding to keep a value
            // left by an earlier window from carrying into this one.
            loginSettings.Closed = null;
            DataContext = loginSettings;
            System.Windows.Data.BindingOperations.SetBinding(this, WindowDialog.CloseWindowBehavior.CloseWindowProperty, new System.Windows.Data.Binding("Closed"));
        }
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ButtonState == System.Windows.Input.MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        private async void BtnLogin_Click(object? sender, System.Windows.RoutedEventArgs e) => await LoginAsync();
        private void BtnClose_Click(object? sender, System.Windows.RoutedEventArgs e) => Close();
        private Task LoginAsync()
        {
            btnLogin.Content = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.logining);
            btnLogin.IsEnabled = false;
            // Task.Run keeps the login off the UI thread so the window stays responsive while it
            // runs; the click handler awaits the returned task.
            return Task.Run(RunLogin);
        }
        private void RestoreLoginButtonOnUiThread()
        {
            // RunLogin runs on a pool thread, and WPF controls may only be changed from the thread
            // that owns them.
            Dispatcher.Invoke(RestoreLoginButton);
        }
        private void RunLogin()
        {
            try
            {
                loginSettings.LoginAndReportErrors();
            }
            finally
            {
                // The finally block re-enables the button even if the login throws; the exception
                // still reaches the awaited task.
                RestoreLoginButtonOnUiThread();
            }

        }
        private void RestoreLoginButton()
        {
            btnLogin.IsEnabled = true;
            btnLogin.Content = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.login);
        }
    }
}
