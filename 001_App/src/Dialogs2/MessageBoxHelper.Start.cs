using System.Windows;

namespace Dialogs2
{
    public partial class MessageBoxHelper
    {
        public static MessageBoxResult ShowWithCaption(string messageBoxText, string caption) => Show(messageBoxText, caption);

        public static MessageBoxResult ShowInfoNoCaption(string messageBoxText) => Show(messageBoxText);

        public static MessageBoxResult ShowPleaseSelectYesNo(string messageBoxText) => ShowPleaseSelect(messageBoxText);
    }
}
