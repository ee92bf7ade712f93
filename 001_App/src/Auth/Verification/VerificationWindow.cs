/*
 * Runs a registration window backed by a new RegisterViewModel, with its close state bound to the
 * view model's Closed property. On load it may first require a code from a modal CodeInputWindow:
 * a confirmed code becomes the view model's password, otherwise the window closes. On close it
 * empties the shared validation message collection so messages do not carry over.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Auth.Verification
{
    /// <summary>
    /// Interaction logic for VerificationWindow.xaml
    /// </summary>
    public partial class VerificationWindow
    {
        private global::RegisterViewModel viewModel;
        public VerificationWindow()
        {
            InitializeComponent();
            Loaded+=Window_Loaded;
            DataContext=viewModel=new ();
            System.Windows.Data.BindingOperations.SetBinding(this, WindowDialog.CloseWindowBehavior.CloseWindowProperty, new System.Windows.Data.Binding("Closed"));
            // The account name is checked when the user leaves its field.
            txtUserName.LostFocus+=(s,e)=>viewModel.CheckRepetitionCommand.Execute(global::RegisterViewModel.UserNameTag);
        }

        private void Window_Loaded(object? sender,System.Windows.RoutedEventArgs e)
        {
            // A null result anywhere in this call chain counts as false, so the code prompt is
            // skipped.
            if (UUkSCeV3yp0IsxXtbNE.FeatureFlags.NIIWoVaB1r( )?.H8mdxrAE2c( ) ?? false)
            {
                var codeInputWindow = new CodeInputUI.CodeInputWindow();
                // ShowModal returning false or null both fall through to closing the window.
                if (WindowManagement.WindowManager.ShowModal(codeInputWindow)==true)
                {
                    viewModel.SetPassword(codeInputWindow.Code);
                }
                else
                {
                    Close( );
                }
            }
        }

        protected override void OnClosed(System.EventArgs e)
        {
            ValidationRegistryStore.ValidationRegistry.GetMessages().Clear();
            base.OnClosed(e);
        }
    }
}
