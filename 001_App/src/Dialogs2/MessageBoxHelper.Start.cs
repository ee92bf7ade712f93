using System.Windows;

namespace Dialogs2
{
    public partial class MessageBoxHelper
    {
        public static MessageBoxResult OEpGaeeAZkT(string messageBoxText, string caption) => Show(messageBoxText, caption);

        public static MessageBoxResult TydGasGMmWc(string messageBoxText) => Show(messageBoxText);

        public static MessageBoxResult P88Ga36vAXU(string messageBoxText) => ShowPleaseSelect(messageBoxText);
    }
}
