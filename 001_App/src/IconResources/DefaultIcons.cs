using System.Drawing;

namespace IconResources
{
    /// <summary>
    /// Default icons of the two built-in menu entries (ids 1 and 2), drawn like their menu images.
    /// </summary>
    public static class DefaultIcons
    {
        public static Icon GetFirstSystemIcon() => ToIcon(NamedIconFactory.CreateBitmap("选择语言"));

        public static Icon GetSecondSystemIcon() => ToIcon(NamedIconFactory.CreateBitmap("应用管理"));

        private static Icon ToIcon(Bitmap bitmap) => Icon.FromHandle(bitmap.GetHicon());
    }
}
