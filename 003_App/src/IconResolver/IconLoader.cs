using CyneBex.Common.Models;
using System;
using System.Drawing;
using System.IO;

namespace IconResolver
{
    public class IconLoader
    {
        public static System.Windows.Media.ImageSource GetIconSource(TreeItem model)
        {
            return BitmapHelper.ToBitmapSource(CreateIconFromSettings(model, null));
        }

        public static Bitmap LoadCachedIcon(TreeItem model)
        {
            if (model == null) return null;

            Bitmap icon = null;
            // Cached icons are stored under LocalAppFolder\IconCache with the item's Id as the
            // file name and no extension.
            string iconPath = Path.Combine(AppPaths.LocalAppFolder, "IconCache",
                model.Id.ToString());
            if (File.Exists(iconPath))
            {
                icon = new Bitmap(iconPath);
            }

            return icon;
        }

        public static Bitmap ResolveIcon(TreeItem model, Bitmap bitmap)
        {
            Bitmap result = null;
            IconType iconType = IconType.None;
            if (string.IsNullOrEmpty(model.IconPath) && string.IsNullOrEmpty(model.IconColor))
            {
                iconType = IconType.None;
            }
            else if (!string.IsNullOrEmpty(model.IconPath))
            {
                iconType = IconType.IconPath;
            }
            else if (!string.IsNullOrEmpty(model.IconColor))
            {
                iconType = IconType.Color;
            }

            bool iconPath = iconType == IconType.IconPath;
            if (iconPath)
            {
                // Paths that end in .ico skip the cache and are read straight from the file by
                // CreateIconFromSettings.
                iconPath = !Path.GetExtension(model.IconPath).ToLower().Equals(".ico");
            }
            if (iconPath)
            {
                // Cache misses and the color case fall back to building the icon from the item's
                // settings.
                result = LoadCachedIcon(model);
            }

            if (result == null)
            {
                result = CreateIconFromSettings(model, bitmap);
            }
            return result;
        }
        public static Bitmap CreateIconFromSettings(TreeItem model, Bitmap refBitmap)
        {
            Bitmap result = null;
            if (model == null) return result;
            // IconPath wins over IconColor when both are set.
            if (!string.IsNullOrEmpty(model.IconPath))
            {
                result = LoadIconFile(model.IconPath);
            }
            else if (!string.IsNullOrEmpty(model.IconColor))
            {
                Color iconColorObj = ColorTranslator.FromHtml(model.IconColor);
                // A transparent color yields no icon, not a fully transparent recolor.
                if (iconColorObj == Color.Transparent)
                {
                    return null;
                }

                if (refBitmap == null)
                {
                    // With no reference bitmap given, the recolor template comes from
                    // GetBarWorkBitmap.
                    refBitmap = GdiResourceHelper.GetBarWorkBitmap();
                }

                result = ImageHelper.ReplaceBitmapColor(refBitmap, iconColorObj);
            }

            return result;
        }

        public static Bitmap LoadIconFile(string iconPath)
        {
            Bitmap result = null;
            if (string.IsNullOrEmpty(iconPath)) return result;

            if (Path.GetExtension(iconPath).ToLower() == ".ico")
            {
                return BitmapHelper.LoadIconBitmap(iconPath, true);
            }

            DesktopIconInfo? iconInfo = ParseIconLocation(iconPath);
            if (iconInfo.HasValue)
            {
                ExtractedIcon icon = IconExtractor.Extract(iconInfo.Value.IconPath, iconInfo.Value.IconIndex);
                if (icon == null)
                {
                    return result;
                }
                return IconExtractor.ToBitmap(icon);
            }

            return result;
        }

        public static DesktopIconInfo? ParseIconLocation(string iconLocation)
        {
            if (string.IsNullOrEmpty(iconLocation)) return null;

            // The last comma splits path from index, so "C:\x.dll,-3" gives C:\x.dll and -3, and a
            // non-numeric index gives null.
            int index = iconLocation.LastIndexOf(",");
            if (index != -1)
            {
                string path = iconLocation.Substring(0, index).Trim();
                int iconIndex;
                if (int.TryParse(iconLocation.Substring(index + 1, iconLocation.Length - index - 1), out iconIndex))
                {
                    return new DesktopIconInfo { IconPath = path, IconIndex = iconIndex };
                }
            }
            else if (File.Exists(iconLocation))
            {
                // A plain existing path without a comma maps to icon index 0.
                return new DesktopIconInfo { IconPath = iconLocation, IconIndex = 0 };
            }

            return null;
        }
    }
}
