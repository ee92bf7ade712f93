using MessageEnums;

namespace ToastModels
{
    public class ToastViewModel
    {
        public ToastViewModel(string text, MessageIcon icon)
        {
            Text = text;
            Icon = icon;
        }

        public string Text { get; }

        public MessageIcon Icon { get; }
    }
}
