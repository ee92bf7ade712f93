using System;
using System.Windows.Controls;
using ItemListViewModels;

namespace CyneBex.DriveBrowser.Views
{
    /// <summary>
    /// The drive page of the main window: the drives of ItemListViewModel.
    /// </summary>
    public partial class DriveBrowserView : UserControl
    {
        private readonly ItemListViewModel viewModel = new ItemListViewModel();

        public DriveBrowserView()
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        /// <summary>
        /// The main window's messages, handed to the list's click-mode monitor.
        /// </summary>
        public IntPtr HandleMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            return viewModel.ForwardHook(hWnd, msg, wParam, lParam, ref handled);
        }
    }
}
