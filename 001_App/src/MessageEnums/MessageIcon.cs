namespace MessageEnums
{
    /// <summary>
    /// The icon of a message box; the values are those of System.Windows.MessageBoxImage.
    /// </summary>
    public enum MessageIcon
    {
        None = 0,
        Error = 16,
        Question = 32,
        Warning = 48,
        Information = 64
    }
}
