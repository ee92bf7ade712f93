/*
 * Produces bitmaps for paths, shortcuts and groups of paths, choosing a source by target kind:
 * file, directory or drive. Each single-path method tries the system icon route first when asked,
 * and falls back to IconExtractor when that route is off or yields null. Shortcuts are resolved
 * through their icon location first and their target second. GetThumbnailForFiles picks one image
 * for a whole selection when its paths share a kind.
 */
using CyneBex.Common;
using CyneBex.Icons;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Thumbnails
{
    public static class ThumbnailProvider
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetThumbnail(string path, bool useSystemIcon = true)
        {
            Bitmap result = null;

            // Paths of other kinds fall to default and return null. Drives always take the system
            // icon route, whatever useSystemIcon says.
            switch (ThumbnailKindResolver.GetAppType(path))
            {
                case TargetKind.File:
                    result = GetThumbnailFromFile(path, useSystemIcon);
                    break;

                case TargetKind.Directory:
                    result = GetThumbnailFromShell(path, useSystemIcon);
                    break;

                case TargetKind.Drive:
                    result = GetThumbnailFromDrive(path, true);
                    break;

                default:
                    break;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetThumbnailFromFile(string path, bool useSystemIcon = true)
        {
            Bitmap result = null;

            if (useSystemIcon)
            {
                // The system icon is looked up by extension alone at 48 pixels, so all files of
                // one type share it; the fallback reads the file itself.
                result = IconCache.IconProvider.GetThumbnail(Path.GetExtension(path), 48);
            }

            if (result == null || !useSystemIcon)
            {
                result = IconExtractor.GetIconByFilename(path, false).ToBitmap();
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetThumbnailFromShell(string path, bool useSystemIcon = true)
        {
            Bitmap result = null;

            if (useSystemIcon)
            {
                IconLocation il = ExecutableProcessor.GetCachedIconLocation(path);
                CacheWriter iconEntry = ThumbnailService.GetIcon(il.resourcePath, il.resourceIndex);
                if (iconEntry != null)
                {
                    // A group holding a single image is converted directly; larger groups are left
                    // to GetMaxIcon to choose from.
                    if (iconEntry.GetGroupIconCount() == 1)
                    {
                        result = iconEntry.GetGroupIconResource(0).ToIcon().ToBitmap();
                    }
                    else
                    {
                        result = ThumbnailService.GetMaxIcon(iconEntry);
                    }
                }
            }

            if (result == null || !useSystemIcon)
            {
                result = IconExtractor.GetIconByDirectoryName(path, false).ToBitmap();
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetThumbnailFromDrive(string path, bool useSystemIcon = true)
        {
            Bitmap result = null;
            // The first character is taken as the drive letter, e.g. "D:\" gives 'D'; an empty
            // path throws here.
            char driveName = path[0];

            if (useSystemIcon)
            {
                IconLocation il = ExecutableProcessor.GetDriveIconLocation(driveName);

                // The resource file is checked before loading, so a missing file goes straight to
                // the IconExtractor fallback.
                if (File.Exists(il.resourcePath))
                {
                    CacheWriter iconEntry = ThumbnailService.GetIcon(il.resourcePath, il.resourceIndex);
                    if (iconEntry != null)
                    {
                        result = ThumbnailService.GetMaxIcon(iconEntry);
                    }
                }
            }

            if ((!useSystemIcon) || result == null)
            {
                result = IconExtractor.GetIconByDriveName(driveName, false).ToBitmap();
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetThumbnailByExtension(string path)
        {
            // Lowercasing lets the shortcut check and the cache lookup treat .TXT and .txt alike.
            string extension = Path.GetExtension(path).ToLower();

            Bitmap result;
            if (LinkHelpers.IsShortcutExtension(extension))
            {
                // Shortcuts get the icon of what they point at rather than the icon for their own
                // extension.
                result = GetThumbnailForPath(path);
            }
            else
            {
                result = IconCache.IconProvider.GetThumbnail(extension, 48);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetThumbnailForPath(string path)
        {
            // A null entry means the link gave no usable icon source; the target path is then
            // thumbnailed as a plain path.
            CacheWriter iconEntry = ResolveImageSource(path);

            if(iconEntry != null)
            {
                return ThumbnailService.GetMaxIcon(iconEntry);
            }
            else
            {
                return GetThumbnail(LinkHelpers.GetTargetPath(path), true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CacheWriter ResolveImageSource(string path)
        {
            // IconLocation is read as "path,index", e.g. "C:\Tools\app.exe,3" gives the file
            // app.exe and resource index 3. An empty path part means the icon comes from the
            // link's target.
            LinkInfo link = LinkHelpers.GetLink(path);
            string[] iconPath = link.IconLocation.Split(',');
            string targetPath = iconPath[0];
            IconLocation iconLocation;

            if (string.IsNullOrEmpty(targetPath))
            {
                targetPath = link.TargetLocation;

                // Directory targets use the same cached icon location as folder thumbnails.
                if (Directory.Exists(targetPath))
                {
                    iconLocation = ExecutableProcessor.GetCachedIconLocation(targetPath);
                    return ThumbnailService.GetIcon(iconLocation.resourcePath, iconLocation.resourceIndex);
                }

                if (File.Exists(targetPath))
                {
                    // Executables supply the icon themselves, at the index from the link's icon
                    // location.
                    if(targetPath.ToLower().EndsWith(".exe"))
                    {
                        int index = int.Parse(iconPath[1]);
                        return ThumbnailService.GetIcon(targetPath, index);
                    }
                    else
                    {
                        // Other files use the icon file resolved for their extension; without one,
                        // null sends the caller to its fallback.
                        string exePath = IconCache.IconProvider.ResolveIconFile(Path.GetExtension(targetPath));
                        if (String.IsNullOrEmpty(exePath))
                            return null;
                        // The loader is pointed at that resolved path and returned as the entry
                        // itself for the caller to read.
                        var filePathExtractor = new IconFileLoader("DefaultFilesApp");
                        filePathExtractor.ChangeExecutable(exePath);
                        return filePathExtractor;
                    }
                }
                else
                {
                    // Targets that exist neither as folder nor as file yield null.
                    return null;
                }
            }
            else
            {
                // The extension is sought as a substring of ".ico.exe.dll"; when absent, null is
                // returned and the caller uses the link target instead.
                if (!".ico.exe.dll".Contains(Path.GetExtension(targetPath)))
                {
                    return null;
                }
                int index = int.Parse(iconPath[1]);
                return ThumbnailService.GetIcon(targetPath, index);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetThumbnailForFiles(List<string> appList)
        {
            // This generic bitmap is kept for mixed kinds and for several files whose extensions
            // differ.
            Bitmap bitmap = IconProvider.GetMagicBitmap();
            Dictionary<TargetKind, List<string>> dictionary = null;

            ThumbnailKindResolver.GroupByAppType(appList, ref dictionary);

            // Only a selection whose paths all fall into one kind gets a specific image; a null
            // dictionary compares unequal to 1.
            if (dictionary?.Count == 1)
            {
                foreach (var item in dictionary)
                {
                    bool moreThanOne = item.Value.Count > 1;
                    switch (item.Key)
                    {
                        case TargetKind.File:
                            // Several files get the extension's icon only when they all share one
                            // lowercased extension, e.g. a.TXT and b.txt.
                            if (moreThanOne)
                            {
                                var groupByExtension = item.Value.GroupBy(p => Path.GetExtension(p).ToLower());
                                if(groupByExtension.Count() == 1)
                                {
                                    foreach (var groupItem in groupByExtension)
                                    {
                                        // The first path of the group is passed on, so shortcuts
                                        // can be read as files.
                                        bitmap = GetThumbnailByExtension(groupItem.First());
                                    }
                                }
                            }
                            else
                            {
                                bitmap = IconProvider.GetEmojiBitmap(item.Value[0]);
                            }
                            break;
                        case TargetKind.Directory:
                            // Several folders share a generic folder image; a single folder is
                            // drawn with GetDriveBitmap from its path, as a single drive is.
                            if (moreThanOne)
                            {
                                bitmap = IconProvider.GetFolderBitmap();
                            }
                            else
                            {
                                bitmap = IconProvider.GetDriveBitmap(item.Value[0]);
                            }
                            break;
                        case TargetKind.Drive:
                            if (moreThanOne)
                            {
                                // Several drives share the devices image.
                                bitmap = IconProvider.GetDevicesBitmap();
                            }
                            else
                            {
                                bitmap = IconProvider.GetDriveBitmap(item.Value[0]);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return bitmap;
        }
    }
}
