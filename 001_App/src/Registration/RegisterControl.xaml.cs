/*
 * Shows a registration view, has it load its data once the window has loaded, and closes the
 * dialog with a true result when the view reports that registration is complete.
 */
using App.Licensing;
using System;
using System.Windows;

namespace Registration
{
	/// <summary>
	/// RegisterControl.xaml 的交互逻辑
	/// </summary>
	public partial class RegisterWindow : Window
	{
		public RegisterWindow()
		{
			InitializeComponent();
			this.Loaded += RegisterControl_Loaded;
			registerView.RegistrationCompleted += RegisterManager_registerHandler;
		}

		private void RegisterControl_Loaded(object sender, RoutedEventArgs e)
		{
			registerView.LoadRegistrationData();
		}

		private void RegisterManager_registerHandler(object sender, EventArgs e)
		{
			this.DialogResult = true;
		}
	}
}
