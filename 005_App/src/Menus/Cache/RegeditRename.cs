using Microsoft.Win32;

namespace Menus.Cache
{
    /// <summary>
    /// Records under the product key which language the menu names follow, so that the entries
    /// written for the menus are renamed to it.
    /// </summary>
    public static class RegeditRename
    {
        private const string KeyPath = "Software\\VelnoNor\\CyneBex Core Experience";

        public static void _pt() => Rename("pt");

        public static void _eng() => Rename("en");

        private static void Rename(string language)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue("Language", language);
            }
        }
    }
}
