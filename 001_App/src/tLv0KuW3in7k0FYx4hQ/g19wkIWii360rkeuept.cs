using System.Windows;
using MessageEnums;
using MessageWindows;
using ViewModels;

namespace tLv0KuW3in7k0FYx4hQ
{
    /// <summary>
    /// View model of the plain message window (no icon, no sound, no details).
    /// </summary>
    public class g19wkIWii360rkeuept : WindowViewModelBase
    {
        public g19wkIWii360rkeuept(SimpleMessageWindow window, string title, string message, MessageBoxButton buttonOption, MessageIcon icon, MessageBoxResult defaultResult, MessageBoxOptions options)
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
