/*
 * Copies menu-node state between menu items and builds WPF ImageSource icons for system menu items
 * and menu groups. Both copy methods start with CopyMenuNode for the shared fields, then set the
 * fields specific to their type. The image methods choose a source by IconType: File and Color go
 * through IconImageLoader, and other types fall back to built-in icons chosen by Id. Each GDI+
 * bitmap is then converted with BitmapSourceFactory.ToImageSource. LoadIconBitmap ignores IconType
 * and picks by which string is non-empty, and it tints a base bitmap for colors.
 */
using CyneBex.Common.Models;
using GroupItems;
using ImageLoading;
using SystemItems;
using TreeItems;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace MenuIcons
{
    public class MenuIconMapper
    {
        #region SystemMenuItem 复制
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CopySystemMenuItem(SystemMenuItem source, SystemMenuItem target)
        {
            // The shared fields, including the image-changed notification, are handled before the
            // parent and IsSystemMenu are assigned.
            CopyMenuNode(source, target);
            target.SetParent(source.GetParent());
            target.IsSystemMenu = source.IsSystemMenu;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CopyMenuNode(MenuNode source, MenuNode target)
        {
            target.Leave = source.Leave;
            target.Index = source.Index;
            target.IconColor = source.IconColor;
            target.Name = source.Name;
            target.IsEnable = source.IsEnable;
            target.ItemHeight = source.ItemHeight;
            target.IconPath = source.IconPath;
            target.IconType = source.IconType;
            target.Id = source.Id;
            // This is raised only after IconType, IconPath and IconColor have all been copied, so
            // the notification follows a complete icon state.
            target.RaiseImageChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetSystemMenuItemImage(SystemMenuItem item)
        {
            System.Drawing.Bitmap bitmap = null;

            // IconType decides the source even if the matching string is empty. For example, a
            // File item with an empty path gets null from LoadFileBitmap and so returns null.
            if (item.IconType == IconType.File)
            {
                bitmap = IconImageLoader.LoadFileBitmap(item.IconPath);
            }
            else if (item.IconType == IconType.Color)
            {
                bitmap = IconImageLoader.CreateColorBitmap(item.IconColor);
            }
            else if (item.IsSystemMenu == 1)
            {
                // This branch runs only when IconType is neither File nor Color and IsSystemMenu
                // is 1. Ids 1 and 2 map to fixed names that NamedIconFactory turns into bitmaps,
                // and any other Id returns null at once.
                int id = item.Id;
                string menuName = null;

                if (id == 1)
                {
                    menuName = "选择语言";
                }
                else if (id == 2)
                {
                    menuName = "应用管理";
                }

                if (menuName == null)
                {
                    return null;
                }

                bitmap = NamedIconFactory.CreateBitmap(menuName);
            }

            ImageSource result = null;

            // A failed load, or an item with no icon type that is not a system menu, leaves the
            // bitmap null, so the result is null.
            if (bitmap != null)
            {
                result = BitmapSourceFactory.ToImageSource(bitmap);
            }
            return result;
        }
        #endregion

        #region MenuGroup

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CopyGroupedMenuItem(MenuGroup source, MenuGroup target)
        {
            // Same shared copy as for system items, but GroupStyleType is copied instead of
            // IsSystemMenu.
            CopyMenuNode(source, target);
            target.GroupStyleType = source.GroupStyleType;
            target.SetParent(source.GetParent());
        }

        /// <summary>
        /// 加载分组图标（返回 ImageSource）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetGroupedItemImage(MenuGroup group)
        {
            // No base bitmap is passed, so a color group is tinted over
            // BitmapFactory.CreateDefault().
            return BitmapSourceFactory.ToImageSource(LoadIconBitmap(group, null));
        }

        /// <summary>
        /// 加载分组图标（返回 Drawing.Bitmap）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Bitmap LoadIconBitmap(MenuGroup group, System.Drawing.Bitmap baseBitmap)
        {
            System.Drawing.Bitmap result = null;

            if ((object)group == null)
            {
                return result;
            }

            // The path wins over the color here, and IconType is not consulted.
            if (!string.IsNullOrEmpty(group.IconPath))
            {
                // 文件图标
                result = IconImageLoader.LoadFileBitmap(group.IconPath);
            }
            else if (!string.IsNullOrEmpty(group.IconColor))
            {
                // 颜色图标

                System.Drawing.Color color = ColorTranslator.FromHtml(group.IconColor);

                // A transparent color returns null before any base bitmap is created.
                if (color == System.Drawing.Color.Transparent)
                {
                    return null;
                }

                // A bitmap supplied by the caller is used as the tint base. Only when it is null
                // is a default one created.
                if (baseBitmap == null)
                {
                    baseBitmap = BitmapFactory.CreateDefault();
                }

                result = ImageFilters.BitmapColorizer.Tint(baseBitmap, color);
            }

            return result;
        }

        /// <summary>
        /// 加载图标（返回 ImageSource）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetMenuItemImage(MenuGroup group)
        {
            System.Drawing.Bitmap b = null;
            // The File and Color branches match GetSystemMenuItemImage. The fallback asks
            // SystemIconProvider for any positive Id without checking IsSystemMenu, and an Id of 0
            // or below leaves the result null.
            if (group.IconType == IconType.File)
            {
                b = IconImageLoader.LoadFileBitmap(group.IconPath);
            }
            else if (group.IconType == IconType.Color)
            {
                b = IconImageLoader.CreateColorBitmap(group.IconColor);
            }
            else
            {
                int Id = group.Id;
                if (Id > 0)
                {
                    // The as-cast gives null if the provider returns an image that is not a
                    // Bitmap.
                    b = SystemIconProvider.GetSystemIcon(Id) as System.Drawing.Bitmap;
                }

            }

            // Conversion happens only for a non-null bitmap, and null is returned otherwise.
            return b == null ? null : BitmapSourceFactory.ToImageSource(b);
        }
        #endregion
    }
}
