/*
 * Window that gets a new password-change view model as its data context and binds the close-window
 * attached property to that model's Closed path.
 */
using System.Windows;
using PasswordManagement;

namespace ViewModelWindows
{
	public partial class ViewModelWindow : System.Windows.Window
	{
		public ViewModelWindow()
		{
			InitializeComponent();
			base.DataContext = new ChangePasswordViewModel();
			System.Windows.Data.BindingOperations.SetBinding(this, WindowDialog.CloseWindowBehavior.CloseWindowProperty, new System.Windows.Data.Binding("Closed"));
		}
	}
}
