namespace ErrorModel
{
    /// <summary>
    /// A message box to show, passed as JSON in the argument of the ShowError launch level; Buttons
    /// and Icon hold the numeric values of MessageBoxButton and MessageIcon.
    /// </summary>
    public class JsonError
    {
        public string Message { get; set; }

        public string Title { get; set; }

        public int Buttons { get; set; }

        public int Icon { get; set; }

        public string GetMessage() => Message;

        public string GetTitle() => Title;

        public int GetButtons() => Buttons;

        public int GetIcon() => Icon;
    }
}
