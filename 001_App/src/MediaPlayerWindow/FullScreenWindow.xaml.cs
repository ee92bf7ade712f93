/*
 * Hosts the player's grid full screen. ShowAsOverlayDialog detaches the grid from its parent Grid,
 * collapses its operation control and shows this window modally, and RestoreToParent reverses that
 * and hides the window. Closing is turned into a hide, first running the view model's
 * FullViewCommand when FullView is set, so the one instance can be shown again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MediaPlayerWindow
{
    /// <summary>
    /// FullScreenWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FullScreenWindow : Window
    {
        FrameworkElement playerGrid;
        FrameworkElement parentPlayerGrid;
        FrameworkElement operationControl;

        /// <summary>
        /// The parent is captured once here, so the grid must still sit in its original parent when
        /// this window is built.
        /// </summary>
        public FullScreenWindow(FrameworkElement playerGrid)
        {
            InitializeComponent();

            Loaded += Window_Loaded;

            this.playerGrid = playerGrid;
            this.parentPlayerGrid = playerGrid.Parent as FrameworkElement;

            FitToPrimaryScreen(this);

            MouseLeftButtonDown += _border_MouseLeftButtonDown;
        }

        /// <summary>
        /// A left click anywhere in the window brings back the collapsed operation control.
        /// </summary>
        private void _border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HideOperationControl(false);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            //如果是全屏播放器 关闭 则恢复播放器界面 
            var context = playerGrid.DataContext as MediaPlayback.MediaPlayerViewModel;
            if (context?.FullView == true)
            {
                context.FullViewCommand?.Execute();
            }
            // Cancelling keeps the window alive for reuse by the view model's cached reference.
            e.Cancel = true;
            Hide();
            base.OnClosing(e);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var hwndSource = PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            if (hwndSource != null)
            {
                var target = hwndSource.CompositionTarget;
                if (target != null)
                {
                    // Switches this window's composition target alone to software rendering, once
                    // its HwndSource exists after loading.
                    target.RenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                }
            }
        }

        /// <summary>
        /// 显示全屏播放器
        /// </summary>
        public void ShowAsOverlayDialog()
        {
            if (parentPlayerGrid is Grid)
            {
                (parentPlayerGrid as Grid).Children.Remove(playerGrid);

            }

            // Falls back to the second child when nothing is named OperationControl, which needs
            // playerGrid to be a Grid with at least two children.
            object operationControl = playerGrid.FindName("OperationControl");
            if (operationControl == null)
            {
                operationControl = (playerGrid as Grid).Children[1];
            }


            if (operationControl != null)
            {
                this.operationControl = (operationControl as FrameworkElement);
                HideOperationControl(true);
            }

            rootMediaPlayerGrid.Children.Add(playerGrid);


            // ShowDialog blocks the caller until the window is hidden or closed.
            ShowDialog();

        }

        /// <summary>
        /// 隐藏操作布局显示
        /// </summary>
        private void HideOperationControl(bool isHide = true)
        {
            if (operationControl != null)
            {
                operationControl.Visibility = isHide ? Visibility.Collapsed : Visibility.Visible;
            }

        }

        /// <summary>
        /// 关闭全屏播放器
        /// </summary>
        public void RestoreToParent()
        {
            rootMediaPlayerGrid.Children.Remove(playerGrid);

            Hide();

            // Re-adding appends the grid at the end of the parent's Children, not at its former
            // index.
            if (parentPlayerGrid is Grid)
            {
                (parentPlayerGrid as Grid).Children.Add(playerGrid);
            }

        }


        /// <summary>
        /// Copies the primary screen's Bounds into position and size, with a manual startup
        /// location so WPF keeps them.
        /// </summary>
        public void FitToPrimaryScreen(Window window)
        {
            System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.PrimaryScreen;

            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Top = screen.Bounds.Top;
            window.Left = screen.Bounds.Left;
            window.Height = screen.Bounds.Height;
            window.Width = screen.Bounds.Width;
        }
    }
}
