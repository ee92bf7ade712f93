using System.Windows;

namespace App.About
{
    /// <summary>
    /// The about page: text, version, mail address, website and version history of AboutViewModel.
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            var viewModel = new AboutViewModel();
            DataContext = viewModel;
            version.Text = viewModel.GetVersion();
        }
    }
}
