/*
 * Turns a style request, either a color or an icon file path, into icon files on disk and applies
 * them to folders, files and drives. BuildFolderIcon and ApplyCustomIcon each produce one icon
 * file and an EffectSettings that records where it was written, and both ask ResolveIconFolder for
 * the target directory based on the save-mode setting. ApplyStyleToFolders and ApplyIconsToGroups
 * sort their input paths by kind, start one background task per kind, and wait for all of those
 * tasks before returning. ProcessPathList handles scope-based styling: it enables the scope first
 * when needed and then refreshes the shell icons. A static VIP-effect default is also kept here
 * for callers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Bootstrap;
using OverlayScopes;
using ColorItems;
using CyneBex.Icons;
using CyneBex.Shell;
using CyneBex.Common.Models;
using CyneBex.Common.Managers;
using CyneBex.Common;
using EffectModels;
using FileBatch;
using FileGroupingApp;
using FolderMaintenance;
using FolderSyncApp;
using ItemArguments;
using LoggingApp;
using ProcessRelaunch;
using IconFileTypes;
using StyleTargetKinds;
using ReportingApp;
using ShortcutItems;

namespace FolderIconStyling
{
    public class FolderIconManager
    {
        /// <summary>
        /// Process-wide value shared by every caller through the static getter and setter below.
        /// </summary>
        private static bool vipEffectDefault = false;

        public static bool GetVipEffectDefault()
        {
            return vipEffectDefault;
        }

        public static void SetVipEffectDefault(bool value)
        {
            vipEffectDefault = value;
        }

        /// <summary>
        /// Loads the base image that BuildFolderIcon tints. For a file with a non-icon extension,
        /// it builds a generic image from the extension's MIME type; for an icon-file extension, it
        /// reads the file directly. For a drive or folder, it chooses an IconPathEntry, using the
        /// upside-down variant when VipEffect is set, and loads the image by file path and index.
        /// It returns null when no image can be produced.
        /// </summary>
        private static IconImage VIPMark(ColoredItem styleModel)
        {
            string path = styleModel.Path;
            ItemType styleType = styleModel.GetKind();
            bool vipEffect = styleModel.VipEffect;

            IconImage iconImage = null;
            if (styleType == ItemType.File)
            {
                string ext = Path.GetExtension(path);
                if (!CommonHelper.CheckIconFile(ext))
                {
                    string mimeType = PathTypeChecker.GetMimeType(ext);
                    // With no known MIME type there is nothing to draw, so the caller gets null
                    // and BuildFolderIcon returns null as well.
                    if (string.IsNullOrEmpty(mimeType)) return null;
                    var image = new WithoutIconImage(BasicSize.SIZE_256);
                    ((IconImage)image).ParseFileImageFormMime(mimeType);
                    iconImage = image;
                }
                else
                {
                    iconImage = IconFileReader.GetImageFromFile(path);
                }
            }
            else
            {
                IconPathEntry iconPathEntry = default;
                if (styleType == ItemType.Drive)
                {
                    if (vipEffect)
                    {
                        iconPathEntry = PathUtils.UpsideDownLiterally(path);
                    }
                    else
                    {
                        // Only the drive letter is passed, for example 'E' from "E:\".
                        iconPathEntry = PathUtils.FromLiterally(path[0]);
                    }
                }
                else if (styleType == ItemType.Folder)
                {
                    if (vipEffect)
                    {
                        iconPathEntry = PathUtils.UpsideDownPath(path);
                    }
                    else
                    {
                        iconPathEntry = PathUtils.FromPath();
                    }
                }
                // A failed load is only logged; the null result is returned and stops
                // BuildFolderIcon.
                iconImage = ImageUtils.GetImageFromFile(iconPathEntry.FilePath, iconPathEntry.IconIndex);
                if (iconImage == null)
                {
                    Logger.LogSafely($"Get icon error! \n path:{iconPathEntry.FilePath} index:{iconPathEntry.IconIndex} 可能是盘符或地址无效导致");
                }
                styleModel.VipEffect = vipEffect;
            }
            return iconImage;
        }

        /// <summary>
        /// Writes a colored icon as a bitmap into the folder chosen by ResolveIconFolder. The
        /// returned settings hold the full file path as title and the file name as subtitle. Their
        /// visibility flag is isDefault, which is true only when the icon sits at the target
        /// itself. Returns null when no base image could be loaded.
        /// </summary>
        public static EffectSettings BuildFolderIcon(ColoredItem styleModel)
        {
            string styleDir = ResolveIconFolder(styleModel.Path, out bool isDefault);
            IconImage image;
            string fileName;
            // System.Drawing Color.Equals also compares how a color was created, so only the named
            // Transparent color takes this branch, not an ARGB value with zero alpha.
            if (styleModel.Color.Equals(Color.Transparent))
            {
                fileName = FileCopier.GetIconNameEx(Color.Transparent, styleModel.GetKind());
                image = new WithoutIconImage("");
                // The transparent case loads no source icon; the file name comes from the color
                // and item kind alone.
                image.HandleIsIgnore(StyleConst.ApiModeldefaultImageSize);
            }
            else
            {
                var iconImage = VIPMark(styleModel);
                if (iconImage == null)
                {
                    return null;
                }
                image = ImageUtils.ColorFrmIcon(iconImage, styleModel.Color);
                fileName = FileCopier.GeIcoNameExByColor(styleModel.Path, styleModel.Color, styleModel.GetKind(), styleModel.VipEffect);
            }
            var fileFullPath = Path.Combine(styleDir, fileName);
            FileUtils.SaveAsBmp(image, fileFullPath);
            EffectSettings result = new EffectSettings
            {
                VipEffect = styleModel.VipEffect
            };
            result.SetTitle(fileFullPath);
            result.SetSubtitle(fileName);
            result.SetIsVisible(isDefault);
            return result;
        }

        /// <summary>
        /// Starts with the settings pointing at the source icon file and its index. When the icon
        /// must be placed at the target, because it is in default location mode or the source is on
        /// a removable drive, .ico files are copied there and other sources are extracted to a new
        /// .ico file. The title and subtitle are then repointed to that copy.
        /// </summary>
        public static EffectSettings ApplyCustomIcon(ShortcutItem itemModel)
        {
            IconPathEntry? iconResult = CollectionHelper.GetIconFilePaths(itemModel.IconPath);
            EffectSettings styleInfo = new EffectSettings();
            styleInfo.SetTitle(iconResult.HasValue ? iconResult.Value.FilePath : null);
            styleInfo.SetSortOrder(iconResult.Value.IconIndex);

            bool isDefault;
            var result = ResolveIconFolder(itemModel.Path, out isDefault);
            styleInfo.SetIsVisible(isDefault);
            // A bare drive letter such as "E" gets IMAGE_DIRECTORY_NAME appended, matching the
            // length-1 rule in ResolveIconFolder.
            if (itemModel.GetKind() == ItemType.Drive && isDefault && result.Length == 1)
            {
                result += SystemConst.IMAGE_DIRECTORY_NAME;
            }
            var iconPath = iconResult.Value.FilePath;
            // Checks the drive letter of the icon source, not of the target, so an icon taken from
            // a removable drive is copied rather than referenced where it is.
            bool isRemovable = DriveUtils.IsRemovableDrive(iconPath[0]);
            int iconIndex = iconResult.Value.IconIndex;

            if (iconPath.EndsWith(MimeUtils.EXT_ICO))
            {
                var iconName = Path.GetFileName(iconPath);
                // Otherwise the .ico is referenced in place, and the title stays the source path
                // set above.
                if (isDefault || isRemovable)
                {
                    if (isDefault)
                    {
                        iconName = SystemConst.FOLDER_ICON_NAME;
                    }
                    var defaultIconPath = Path.Combine(result, iconName);
                    // When the chosen name is already taken, a name derived from the icon path
                    // with the fixed color Red is tried instead.
                    if (File.Exists(defaultIconPath))
                    {
                        iconName = FileCopier.GeIcoNameExByColor(itemModel.IconPath, Color.Red, ItemType.Folder, false);
                        defaultIconPath = Path.Combine(result, iconName);
                    }
                    // A generated icon written before was hidden with the folder's desktop.ini, and a
                    // hidden file cannot be copied over.
                    if (File.Exists(defaultIconPath))
                    {
                        File.SetAttributes(defaultIconPath, FileAttributes.Normal);
                    }
                    // Overwrites any existing file, then clears read-only so a later write can
                    // replace it.
                    File.Copy(iconPath, defaultIconPath, true);
                    FileCopier.EnsureNotReadOnly(defaultIconPath);
                    styleInfo.SetSubtitle(iconName);
                    styleInfo.SetTitle(defaultIconPath);
                }
            }
            else if (itemModel.AsApiBmp() || isDefault || isRemovable)
            {
                var iconImage = FileUtils.ImageFrmIndex(iconResult.Value);
                // For example, source "shell32.dll" at index 4 gives "shell32", then TEXT_DIVIDE,
                // then "4", then EXT_ICO.
                var defaultIconName = Path.GetFileNameWithoutExtension(iconPath) + SystemConst.TEXT_DIVIDE + iconIndex.ToString() + MimeUtils.EXT_ICO;
                var defaultIconPath = Path.Combine(result, defaultIconName);
                if (File.Exists(defaultIconPath))
                {
                    defaultIconName = FileCopier.GeIcoNameExByColor(itemModel.IconPath, Color.Red, ItemType.Folder, false);
                    defaultIconPath = Path.Combine(result, defaultIconName);
                }
                iconImage.SaveToFile(defaultIconPath);
                // The saved file holds only the extracted image, so the index into it is 0.
                styleInfo.SetSortOrder(0);
                styleInfo.SetSubtitle(defaultIconName);
                styleInfo.SetTitle(defaultIconPath);
            }
            return styleInfo;
        }

        /// <summary>
        /// Chooses where icon files are stored. A target that is not an existing file, on a
        /// removable drive or in OriginalPath mode, is stored at itself, with isDefault set to
        /// true. A bare drive letter gets IMAGE_DIRECTORY_NAME appended. Otherwise Hide mode uses
        /// the configured hidden directory. A directory that cannot be created, or an existing-file
        /// target in another mode, falls back to the cache folder.
        /// </summary>
        internal static string ResolveIconFolder(string path, out bool isDefault)
        {
            isDefault = false;
            // Reads path[0] as a drive letter, so path must be non-empty.
            bool isDriver = DriveUtils.IsRemovableDrive(path[0]);
            var mode = ConfigInfo.GetInstance().GetLocalSetting().GetSaveMode();
            var newPath = path;
            // Folders and drives are not files, so they enter this branch; file targets never get
            // isDefault.
            if (!File.Exists(path))
            {
                if (isDriver || mode == IconLocalType.OriginalPath)
                {
                    isDefault = true;
                    if (path.Length == 1)
                    {
                        return path + SystemConst.IMAGE_DIRECTORY_NAME;
                    }
                    return path;
                }
            }
            else
            {
                newPath = SystemConst.DOT;
            }
            // Hide mode overrides both the file fallback and the target path.
            if (mode == IconLocalType.Hide)
            {
                newPath = ConfigInfo.GetInstance().GetLocalSetting().GetHideLocalDir();
            }
            if (!Directory.Exists(newPath))
            {
                try
                {
                    Directory.CreateDirectory(newPath);
                }
                catch (Exception)
                {
                    // Any creation failure, such as denied access, is swallowed, and the cache
                    // folder is used instead.
                    newPath = SystemConst.DOT;
                }
            }
            // The icon path is written into shortcuts and records that other processes read, so it
            // is a full path; the current-directory fallback is the program's cache folder.
            return newPath == SystemConst.DOT ? SettingsPersistence.SettingsStore.CacheFolder() : Path.GetFullPath(newPath);
        }

        /// <summary>
        /// Returns false without doing any work when classification fails or the classified
        /// dictionary fails the IsDictNotWork check.
        /// </summary>
        internal static bool ApplyStyleToFolders(IEnumerable<string> paths, string style, string styleName = null)
        {
            Dictionary<ItemType, List<string>> classifyPathsOfType = null;
            if (!PathsUtils.ClassifyPathsOfType(paths, ref classifyPathsOfType))
            {
                return false;
            }
            if (CollectionUtils.IsDictNotWork(classifyPathsOfType))
            {
                return false;
            }
            return InternalSaveStyleFileEx(classifyPathsOfType, style, styleName);
        }

        /// <summary>
        /// Treats style as an icon path when it ends with EXT_ICO or contains MOST_LAST_PATH_FLAG,
        /// and otherwise as an HTML color. It then runs one task each for folders, files and drives
        /// concurrently and waits for them all. The return value is true once all tasks finish; the
        /// individual task results are not inspected.
        /// </summary>
        private static bool InternalSaveStyleFileEx(Dictionary<ItemType, List<string>> classifyPathsOfType, string style, string styleName = null)
        {
            bool isPath = style.EndsWith(MimeUtils.EXT_ICO) || style.Contains(SystemConst.MOST_LAST_PATH_FLAG);
            Color? color = null;
            if (!isPath)
            {
                try
                {
                    // FromHtml accepts forms such as "#FF0000", "#F00" or "Red"; an unparsable
                    // value is reported, and false is returned before any task starts.
                    color = ColorTranslator.FromHtml(style);
                }
                catch (Exception e)
                {
                    Reporter.AddError($"{style} 转颜色错误,  msg:{e.Message}");
                    return false;
                }
            }

            var folderPaths = CollectionUtils.Common_GetValueOrDefault(classifyPathsOfType, ItemType.Folder);
            var pathsOfType = CollectionUtils.Common_GetValueOrDefault(classifyPathsOfType, ItemType.File);
            var drivePaths = CollectionUtils.Common_GetValueOrDefault(classifyPathsOfType, ItemType.Drive);
            List<Task<bool>> tasks = new List<Task<bool>>();
            if (folderPaths != null)
            {
                var task = Task.Factory.StartNew(() =>
                {
                    bool result = true;
                    if (isPath)
                    {
                        result = ItemBatchService.CreateItemsWithIcon(folderPaths, style, styleName);
                    }
                    else
                    {
                        // color.Value is safe to read here because isPath being false means the
                        // parse above succeeded.
                        result = ItemBatchService.CreateItemsWithColor(folderPaths, color.Value, styleName);
                    }
                    ItemBatchService.DeleteFolders(folderPaths, 1000);
                    return result;
                });
                tasks.Add(task);
            }

            if (pathsOfType != null)
            {
                // Files are grouped by extension into selected, ignored and missing sets; only the
                // selected files are styled.
                var groupResult = FileGrouper.GroupByExtension(pathsOfType);
                if (groupResult.HasSelectedFiles())
                {
                    var filePaths = groupResult.GetFilePaths();
                    if (filePaths.Count > 0)
                    {
                        // The restart and refresh run on the calling thread before the file task
                        // is started.
                        RestartHelper.Restart(null, true);
                        PathTypeChecker.RefreshIconActionAfterEmptyWorkingSet(filePaths);
                    }
                    var ignoredFiles = groupResult.GetIgnoredFiles();
                    if (ignoredFiles.Count > 0)
                    {
                        Reporter.AddError($"以下盘符或地址无效，无法获取图标：" + string.Join(SystemConst.TEXT_DIVIDE, ignoredFiles));
                    }
                    var newFilePaths = groupResult.GetSelectedFiles();
                    Task<bool> task = Task.Factory.StartNew(() =>
                    {
                        bool result = true;
                        if (isPath)
                        {
                            result = PathBatchProcessor.CreateShortcutsWithIcon(newFilePaths, style, styleName);
                        }
                        else
                        {
                            result = PathBatchProcessor.CreateShortcuts(newFilePaths, color.Value, styleName);
                        }
                        PathBatchProcessor.RunCleanup();
                        return result;
                    });
                    tasks.Add(task);
                }
                else
                {
                    if (groupResult.GetNoExistPaths()?.Count > 0)
                    {
                        Reporter.AddError($"没有定位到文件，无法修改：");
                    }
                    // When no file could be selected the whole batch returns false once any folder
                    // task already started has finished.
                    Task.WaitAll(tasks.ToArray());
                    return false;
                }
            }

            if (drivePaths != null)
            {
                // Runs synchronously before the drive task starts, unlike the work inside the
                // task.
                RestartHelper.RestartOnInvalidPath(drivePaths);
                Task<bool> task = Task.Factory.StartNew(() =>
                {
                    bool result = true;
                    if (isPath)
                    {
                        result = FolderSync.ChangeStyleForDrive(drivePaths, style);
                    }
                    else
                    {
                        result = FolderSync.AddFoldersWithColor(drivePaths, color.Value);
                    }
                    FolderSync.NotifyShellChanged();
                    return result;
                });
                tasks.Add(task);
            }

            var waitTasks = tasks.ToArray();
            // Blocks until every started task completes; any exception thrown inside a task
            // surfaces here as an AggregateException.
            Task.WaitAll(waitTasks);

            var unsupportedPaths = CollectionUtils.Common_GetValueOrDefault(classifyPathsOfType, ItemType.Unsupported);
            // Unsupported paths are only logged, not reported, and do not change the result.
            if (unsupportedPaths?.Count > 0)
            {
                Logger.LogSafely($"驱动器暂不支持:" + string.Join(SystemConst.TEXT_DIVIDE, unsupportedPaths));
            }
            return true;
        }

        /// <summary>
        /// Uses the same classify-and-fan-out shape as InternalSaveStyleFileEx but takes no style:
        /// one task per path kind, then a wait for all of them. Unlike ApplyStyleToFolders, it
        /// skips the IsDictNotWork check, and it returns true after the wait whatever the tasks
        /// return.
        /// </summary>
        internal static bool ApplyIconsToGroups(IEnumerable<string> paths)
        {
            Dictionary<ItemType, List<string>> classifyPathsOfType = null;
            if (!PathsUtils.ClassifyPathsOfType(paths, ref classifyPathsOfType))
            {
                return false;
            }
            var folderPaths = CollectionUtils.Common_GetValueOrDefault(classifyPathsOfType, ItemType.Folder);
            var filePaths = CollectionUtils.Common_GetValueOrDefault(classifyPathsOfType, ItemType.File);
            var drivePaths = CollectionUtils.Common_GetValueOrDefault(classifyPathsOfType, ItemType.Drive);
            List<Task<bool>> tasks = new List<Task<bool>>();
            if (folderPaths != null)
            {
                var task = Task.Factory.StartNew(() =>
                {
                    var result = ItemBatchService.ProcessAndDeleteFolders(folderPaths);
                    return result;
                });
                tasks.Add(task);
            }

            if (filePaths != null)
            {
                Task<bool> task = Task.Factory.StartNew(() =>
                {
                    var result = PathBatchProcessor.ProcessPaths(filePaths, true);
                    return result;
                });
                tasks.Add(task);
            }

            if (drivePaths != null)
            {
                RestartHelper.RestartOnInvalidPath(drivePaths);
                Task<bool> task = Task.Factory.StartNew(() =>
                  {
                      var result = FolderSync.RemoveFolders(drivePaths, false);
                      return result;
                  });
                tasks.Add(task);
            }

            var waitTasks = tasks.ToArray();
            Task.WaitAll(waitTasks);
            var unsupportedPaths = CollectionUtils.Common_GetValueOrDefault(classifyPathsOfType, ItemType.Unsupported);
            if (unsupportedPaths?.Count > 0)
            {
                // Here unsupported paths go to Reporter rather than only to the log.
                Reporter.AddError($"驱动器暂不支持:" + string.Join(SystemConst.TEXT_DIVIDE, unsupportedPaths));
            }
            return true;
        }

        /// <summary>
        /// Default mode resets the icons. Any other mode first makes sure its scope is enabled,
        /// then builds one StyleModel per path carrying the same style value and customizes them
        /// together. The shell icons are refreshed for the adjusted paths in both cases, and the
        /// method always returns true.
        /// </summary>
        internal static bool ProcessPathList(IEnumerable<string> paths, ScopeKind mode, string style = null)
        {
            // Works on a copy so that appending to drive letters does not touch the caller's
            // sequence.
            var pathList = paths.ToList();
            for (int i = 0; i < pathList.Count; i++)
            {
                // A bare drive letter, for example "D", becomes "D" followed by
                // IMAGE_DIRECTORY_NAME.
                if (pathList[i].Length == 1)
                {
                    pathList[i] += SystemConst.IMAGE_DIRECTORY_NAME;
                }
            }
            if (mode == ScopeKind.Icon_Default)
            {
                CommonUtils.ResetIconForPaths(pathList);
            }
            else
            {
                if (!Installer.IsScopeEnabled(mode))
                {
                    RestartHelper.Restart(null, true);
                    // EnsureUniqueGuid runs only when enabling the scope succeeds; if it fails,
                    // styling still continues below.
                    if (Installer.SetScope(mode, true))
                    {
                        Logger.LogSafely("正在处理");
                        FontCache.EnsureUniqueGuid();
                    }
                }
                List<StyleModel> styleModels = new List<StyleModel>();

                foreach (var path in pathList)
                {
                    var styleModel = CommonUtils.BuildWithModeAndValue(path, mode);
                    ((IHasArguments)styleModel).SetStyleValue(style);
                    styleModels.Add(styleModel);
                }

                CommonUtils.CustomizeIconForPaths(styleModels);
            }
            ShellUtils.RefreshIcon(pathList);
            return true;
        }
    }
}
