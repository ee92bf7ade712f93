/*
 * Window whose DataContext is a new RecoverAccountViewModel, with its close state bound to that
 * view model's Closed property through CloseWindowBehavior.
 */
namespace Startup
{
    /// <summary>
    /// Interaction logic for StartupWindow.xaml
    /// </summary>
    public partial class StartupWindow
    {
        public StartupWindow()
        {
            InitializeComponent();
            DataContext = new AccountRecovery.RecoverAccountViewModel();
            System.Windows.Data.BindingOperations.SetBinding(this, WindowDialog.CloseWindowBehavior.CloseWindowProperty, new System.Windows.Data.Binding("Closed"));
        }
    }
}
