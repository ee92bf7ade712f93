/*
 * A plain window that runs its view model's cancel command once it closes, and its DataContext
 * must be a WindowViewModelBase.
 */
using System.Windows;
using ViewModels;

namespace MessageWindows
{
    /// <summary>
    /// Interaction logic for SimpleMessageWindow.xaml
    /// </summary>
    public partial class SimpleMessageWindow : Window
    {
        internal WindowViewModelBase ViewModel => DataContext as WindowViewModelBase;

        public SimpleMessageWindow()
        {
            InitializeComponent();
        }
        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);
            ViewModel.CancelWindow().Execute(null);
        }
    }
}
