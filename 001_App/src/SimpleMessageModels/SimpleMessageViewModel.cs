using System.Windows;
using MessageEnums;
using MessageWindows;
using ViewModels;

namespace SimpleMessageModels
{
    /// <summary>
    /// View model of the plain message window (no icon, no sound, no details).
    /// </summary>
    public class SimpleMessageViewModel : WindowViewModelBase
    {
        public SimpleMessageViewModel(SimpleMessageWindow window, string title, string message, MessageBoxButton buttonOption, MessageIcon icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            Title = title;
            Message = message;
            ButtonOption = buttonOption;
            Options = options;
            ApplyOptions(options);
            SetButtons(buttonOption);
            SetDefaultResult(defaultResult);
            MessageWindow = window;
        }
    }
}
