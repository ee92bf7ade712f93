using System.Windows;
using MessageEnums;

namespace Dialogs2
{
    /// <summary>
    /// Other spellings the callers use for the message boxes.
    /// </summary>
    public partial class MessageBoxHelper
    {
        public static MessageBoxResult ShowMessage(string messageBoxText, MessageIcon icon = MessageIcon.Information) => Show(messageBoxText, string.Empty, icon);

        public static MessageBoxResult Show(string messageBoxText, MessageIcon icon) => Show(messageBoxText, string.Empty, icon);

        public static MessageBoxResult ShowWithIcon(string messageBoxText, MessageIcon icon) => Show(messageBoxText, icon);

        public static MessageBoxResult Tip(string messageBoxText) => ShowInfo(messageBoxText);

        public static MessageBoxResult ShowInformation(string messageBoxText) => ShowInfo(messageBoxText);

        public static MessageBoxResult ShowWarningMessage(string messageBoxText) => ShowWarning(messageBoxText);

        public static MessageBoxResult AskPleaseSelect(string messageBoxText) => ShowPleaseSelect(messageBoxText);

        public static MessageBoxResult ShowWithButtons(string messageBoxText, string caption, MessageBoxButton button) => Show(messageBoxText, caption, button);

        public static MessageBoxResult ShowUpdateNotice(string messageBoxText, MessageBoxButton button) => ShowUpdateMessage(messageBoxText, button);
    }
}
