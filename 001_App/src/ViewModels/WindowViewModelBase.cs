using System.Windows;
using System.Windows.Input;

namespace ViewModels
{
    /// <summary>
    /// View model of the message windows: title, text, which buttons show, and the result the
    /// window closes with.
    /// </summary>
    public class WindowViewModelBase : ViewModelBase
    {
        private MessageBoxResult result;
        private bool answered;

        public string Title { get; set; }

        public string Message { get; set; }

        public MessageBoxButton ButtonOption { get; set; }

        public MessageBoxOptions Options { get; set; }

        public FlowDirection FlowDirection { get; private set; }

        public Window MessageWindow { get; set; }

        public Visibility OkVisibility { get; private set; } = Visibility.Collapsed;

        public Visibility YesVisibility { get; private set; } = Visibility.Collapsed;

        public Visibility NoVisibility { get; private set; } = Visibility.Collapsed;

        public Visibility CancelVisibility { get; private set; } = Visibility.Collapsed;

        public ICommand OkCommand => new RelayCommand(() => Answer(MessageBoxResult.OK));

        public ICommand YesCommand => new RelayCommand(() => Answer(MessageBoxResult.Yes));

        public ICommand NoCommand => new RelayCommand(() => Answer(MessageBoxResult.No));

        public ICommand CancelCommand => new RelayCommand(() => Answer(MessageBoxResult.Cancel));

        protected void ApplyOptions(MessageBoxOptions options)
        {
            FlowDirection = (options & MessageBoxOptions.RtlReading) != 0 ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        protected void SetButtons(MessageBoxButton button)
        {
            OkVisibility = button == MessageBoxButton.OK || button == MessageBoxButton.OKCancel ? Visibility.Visible : Visibility.Collapsed;
            YesVisibility = button == MessageBoxButton.YesNo || button == MessageBoxButton.YesNoCancel ? Visibility.Visible : Visibility.Collapsed;
            NoVisibility = YesVisibility;
            CancelVisibility = button == MessageBoxButton.OKCancel || button == MessageBoxButton.YesNoCancel ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The result reported when the window closes without a button being chosen.
        /// </summary>
        protected void SetDefaultResult(MessageBoxResult defaultResult)
        {
            result = defaultResult;
        }

        public void InvokeYes() => Answer(MessageBoxResult.Yes);

        public ICommand CloseWindow() => CancelWindow();

        /// <summary>
        /// Closes without an answer: the default result stands, else the one a closed system box
        /// gives (OK for an OK box, No for Yes/No, otherwise Cancel).
        /// </summary>
        public ICommand CancelWindow()
        {
            return new RelayCommand(() =>
            {
                if (!answered && result == MessageBoxResult.None)
                {
                    result = ButtonOption == MessageBoxButton.OK ? MessageBoxResult.OK : ButtonOption == MessageBoxButton.YesNo ? MessageBoxResult.No : MessageBoxResult.Cancel;
                }
                answered = true;
                Close();
            });
        }

        public MessageBoxResult GetResult() => result;

        private void Answer(MessageBoxResult value)
        {
            if (answered)
            {
                return;
            }
            answered = true;
            result = value;
            Close();
        }

        private void Close()
        {
            // A window that is already closed has no presentation source left.
            if (MessageWindow != null && PresentationSource.FromVisual(MessageWindow) != null)
            {
                MessageWindow.Close();
            }
        }
    }
}
