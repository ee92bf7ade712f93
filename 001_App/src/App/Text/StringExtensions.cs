/*
 * String helpers that turn resource keys into text through ThemeLoader and colors into HTML
 * strings.
 */
namespace App.Text
{
    public static class StringExtensions
    {
        public static string ResolveText(this string resourceName)
        {
            return ResourceHelper.ThemeLoader.FindResource(resourceName);
        }

        public static string ToStr20S(this System.Drawing.Color color) => ColorStringHelpers.ColorConverter2.ToHtml(color);

        public static string JoinResolved(params string[] keys)
        {
            // Appending to null acts like appending an empty string, but an empty keys array
            // returns null.
            string key = null;

            foreach (var item in keys)
            {
                key += ResourceHelper.ThemeLoader.FindResource(item);
            }

            return key;
        }
    }
}
