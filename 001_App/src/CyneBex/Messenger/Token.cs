using ResourceStrings;

namespace CyneBex.Messenger
{
    /// <summary>
    /// Message keys of the messenger.
    /// </summary>
    public class Token
    {
        /// <summary>
        /// The key the language change is sent under.
        /// </summary>
        public static string ChangeLanguage => StringTable.GetString(4820);
    }
}
