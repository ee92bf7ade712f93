/*
 * Hosts the message box view model in a window that keeps the dialog's native behaviour. Once the
 * native handle exists, it applies frame and alignment styles, changes the system menu, and maps
 * Escape and Return to view model actions. Its DataContext must already hold a MessageBoxViewModel
 * by then, because every override reads ViewModel.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Effects;

using MessageBoxViewModels;
using WindowCloseButtons;
using WindowNativeStyles;

namespace MessageDialogs
{
    /// <summary>
    /// Interaction logic for MessageBoxWindow.xaml
    /// </summary>
    public partial class MessageBoxWindow : Window
    {
        public MessageBoxViewModel ViewModel => DataContext as MessageBoxViewModel;
        public MessageBoxWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// This runs after the native handle is created, which the Win32 style calls and the hook's
        /// PresentationSource lookup both require.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            WindowNativeHelper.ApplyDialogFrameStyle(this);
            switch (ViewModel.Options)
            {
                case MessageBoxOptions.RightAlign:
                    WindowNativeHelper.ApplyRightAlignStyle(this);
                    break;
                default:

                    break;
            }
            CloseButtonHook closeButtonHook = new CloseButtonHook(this);
            // With only Yes and No, the system-menu Close item is greyed.
            if (ViewModel.ButtonOption == MessageBoxButton.YesNo)
                closeButtonHook.SetCloseDisabled(true);
            // The flags are set after construction but before the window is shown, which is when
            // the hook reads them.
            closeButtonHook.SetHideSizeButtons(true);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape and Return are checked independently, and each one triggers its own view
            // model action.
            if (e.Key == Key.Escape)
                ViewModel.CloseWindow().Execute(null);
            if (e.Key == Key.Return)
                ViewModel.InvokeYes();
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // The cancel command runs after base closing, whatever way the window was closed.
            ViewModel.CancelWindow().Execute(null);
        }
    }
}
