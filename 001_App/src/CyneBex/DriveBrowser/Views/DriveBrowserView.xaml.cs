using System;
using System.Collections.Generic;
using System.Windows.Controls;
using ColorManagement;
using ItemListViewModels;
using VisualEffects;
using WindowManager = WindowManagement.WindowManager;

namespace CyneBex.DriveBrowser.Views
{
    /// <summary>
    /// The drive page of the main window: the drives of ItemListViewModel; a double-clicked drive
    /// opens the style chooser for it, as a dropped path does.
    /// </summary>
    public partial class DriveBrowserView : UserControl
    {
        private readonly ItemListViewModel viewModel = new ItemListViewModel();

        public DriveBrowserView()
        {
            InitializeComponent();
            viewModel.ItemClickCmdWithParameter = new RelayCommand<DriveItem>(drive =>
            {
                EffectState.GetEffectSettings().UpdatePaths(new List<string> { drive.Name });
                WindowManager.OpenWindow(new ColorManagerWindow());
            });
            DataContext = viewModel;
        }

        private void DriveList_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (driveList.SelectedItem is DriveItem drive)
            {
                viewModel.ItemClickCmdWithParameter.Execute(drive);
            }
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
