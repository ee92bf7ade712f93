using System.Globalization;

namespace CyneBex.Common
{
    public static class CultureExtensions
    {
        public static string FullCultureName(this CultureInfo culture) => culture.Name;

        public static bool IsPortuguese(this string cultureName) => cultureName != null && cultureName.StartsWith("pt");
    }
}
