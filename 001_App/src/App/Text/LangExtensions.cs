namespace App.Text
{
    public static class LangExtensions
    {
        /// <summary>
        /// Turns the "\n" escapes a resource text holds into line breaks.
        /// </summary>
        public static string LangConvert(this string text)
        {
            return text.Replace("\\n", Environment.NewLine);
        }
    }
}
