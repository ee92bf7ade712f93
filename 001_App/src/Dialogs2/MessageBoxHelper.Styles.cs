using System.Windows;
using MessageEnums;

namespace Dialogs2
{
    /// <summary>
    /// More spellings the callers use: a Yes/No question and a hint.
    /// </summary>
    public partial class MessageBoxHelper
    {
        public static MessageBoxResult Confirm(string messageBoxText) => ShowPleaseSelect(messageBoxText);

        public static MessageBoxResult ShowConfirm(string messageBoxText) => ShowPleaseSelect(messageBoxText);

        public static MessageBoxResult ShowQuestion(string messageBoxText) => ShowPleaseSelect(messageBoxText);

        public static MessageBoxResult ShowHint(string messageBoxText) => ShowInfo(messageBoxText);

        public static MessageBoxResult ShowTip(string messageBoxText) => ShowInfo(messageBoxText);
    }
}
