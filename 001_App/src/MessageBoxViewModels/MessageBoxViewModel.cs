/*
 * Holds the state a message box dialog binds to: title, message, buttons, options, icon image and
 * an optional error text. The constructor derives everything up front: it copies the arguments,
 * turns the error text into a visibility, and then sets options, buttons, icon and default result.
 * The owning window is stored last. Each settable property here raises a change notification on
 * every assignment, even when the value is unchanged, so bound views refresh.
 */
using System.Windows;
using System.Windows.Media;
using MessageDialogs;
using MessageEnums;
using ResourceStrings;
using ViewModels;

namespace MessageBoxViewModels
{
    public partial class MessageBoxViewModel : WindowViewModelBase
    {
        private Visibility _showError;
        private ImageSource _messageImageSource;
        private MessageIcon _imageType;
        private string _errorMessage;

        public MessageBoxViewModel(MessageBoxWindow window, string title, string message, MessageBoxButton buttonOption, MessageIcon icon, MessageBoxResult defaultResult, MessageBoxOptions options, string errorMessage)
        {
            Title = title;
            Message = message;
            ButtonOption = buttonOption;
            Options = options;
            ErrorMessage = errorMessage;
            // The error area is visible only when there is error text; for example, null or ""
            // gives Collapsed and "Disk full" gives Visible.
            ShowError = string.IsNullOrEmpty(ErrorMessage) ? Visibility.Collapsed : Visibility.Visible;
            ApplyOptions(options);
            SetButtons(buttonOption);
            SetImage(icon);
            SetDefaultResult(defaultResult);
            MessageWindow = window;
        }

        public ImageSource MessageImageSource
        {
            get { return _messageImageSource; }
            set
            {
                _messageImageSource = value;
                // The property name passed to the notification comes from the string table, looked
                // up by id on every set.
                RaisePropertyChanged(StringTable.GetString(34128));
            }
        }

        /// <summary>
        /// Records the icon kind, then picks the matching system icon as a bitmap; any other icon
        /// value clears the image.
        /// </summary>
        private void SetImage(MessageIcon icon)
        {
            // ImageType is set before the switch, so bindings see the requested kind even when it
            // has no picture.
            ImageType = icon;
            switch (icon)
            {
                case MessageIcon.Error:
                    MessageImageSource = BitmapSourceFactory.FromIcon(System.Drawing.SystemIcons.Error);
                    return;
                case MessageIcon.Warning:
                    MessageImageSource = BitmapSourceFactory.FromIcon(System.Drawing.SystemIcons.Warning);
                    return;
                case MessageIcon.Question:
                    MessageImageSource = BitmapSourceFactory.FromIcon(System.Drawing.SystemIcons.Question);
                    return;
                case MessageIcon.Information:
                    MessageImageSource = BitmapSourceFactory.FromIcon(System.Drawing.SystemIcons.Information);
                    return;
                default:
                    // A null source leaves the image area empty.
                    MessageImageSource = null;
                    return;
            }
        }

        public MessageIcon ImageType
        {
            get { return _imageType; }
            set
            {
                _imageType = value;
                RaisePropertyChanged(StringTable.GetString(33994));
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(StringTable.GetString(34168));
            }
        }

        public Visibility ShowError
        {
            get { return _showError; }
            set
            {
                _showError = value;
                RaisePropertyChanged(StringTable.GetString(34196));
            }
        }
    }
}
