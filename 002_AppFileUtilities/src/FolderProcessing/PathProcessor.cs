/*
 * Applies or removes folder colours and custom icons for shell-menu requests and keeps a colour
 * database in step. For each folder, each apply method runs a private step that dispatches the
 * request through RcDispatcher, makes the folder writable and sets its icon. It collects a
 * ColorData record for each success and saves them all in one SetColorsDB call. Removal clears
 * every listed folder and deletes their database entries; when anything changed, it schedules a
 * delayed icon refresh of the affected parent directories.
 */
using Dispatching;
using Effects;
using Extensions;
using FileSystem;
using Models;
using Settings;
using ShellNotifications;
using Storage;
using StringResources;
using TaskHelpers;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace FolderProcessing
{
    /// <summary>
    /// Shell集成管理器
    /// </summary>
    internal class PathProcessor
    {
        private static bool iconOption;
        
        #region 公共方法
        
        /// <summary>
        /// 延迟刷新所选项目的父目录图标
        /// </summary>
        internal static void ScheduleFolderDeletion(List<string> folderPath, int delay = 1000)
        {
            if(CollectionHelper.IsNullOrEmpty(folderPath)) return;
            Helper.HandleAsync(() =>
            {
                // Each path is cut at its last backslash and lowercased, so siblings share one
                // key: C:\A\B and c:\a\C both give c:\a, which is refreshed once.
                var folderPaths = folderPath
                    .GroupBy(item => item.ToLower().Remove(item.LastIndexOf('\\')))
                    .Select(item => item.Key);
                foreach (var path in folderPaths)
                {
                    // Only parents that still exist when the delayed work runs are broadcast.
                    if (Directory.Exists(path))
                    {
                        GridIconsChanged.Broadcast(path);
                    }
                }
            }, delay);
            
        }
        internal static bool ProcessFolders(List<string> ff_)
        {
            bool isUseagent = IconLocation.Instance().GetConfig().UseAgent();
            bool isRemove = false;
            // The |= assignment still evaluates RemoveFolderColor for every item, so one success
            // does not stop the loop; the result is true if any folder changed.
            foreach (var item in ff_)
            {
                isRemove |= FolderManager.RemoveFolderColor(item, isUseagent);
            }
            // Database entries are deleted for the whole list whatever the removal results were,
            // while the refresh below runs only if at least one folder changed.
            ColorManager.DelColorDB(ff_);
            if (isRemove)
            {
                ScheduleFolderDeletion(ff_);
            }

            return isRemove;
        }
        /// <summary>
        /// 从Shell菜单应用颜色（指定颜色）
        /// </summary>
        internal static bool ApplyEffectToFiles(List<string> folderPath, Color color, string menuObjName = null)
        {
            var isChanged = false;
            var colorData = new List<ColorData>();
            foreach (var path in folderPath)
            {
                var newcolor = GetRccdata(path, color);
                // A null result means the folder was not coloured. It gets no database record, and
                // the loop carries on with the rest.
                var isL = newcolor != null; 
                if (isL)
                {
                    var sc = ColorManager.SetColorDB(path, color);
                    sc.SetMenuObjName(menuObjName);
                    if (newcolor.VipEffect)
                    {
                        sc.SetBaseColorDB(Strings.Get(132));
                    }
                    colorData.Add(sc);
                }

                isChanged |= isL;

                
            }
            // Records are saved in one batch, and only when at least one folder succeeded.
            if(colorData.Count>0)
                ColorManager.SetColorsDB(colorData);
            return isChanged;
            }
        
        /// <summary>
        /// 从Shell菜单应用颜色（使用自定义图标）
        /// </summary>
        internal static bool ApplyIconToFiles(List<string> folderPath, string iconFolderPath, string menuObjName = null)
        {
            var isChanged = false;
            var colorData = new List<ColorData>();
            foreach (var path in folderPath)
            {
                var bl = TryApplyIcon(path, iconFolderPath, out var icn);
                if (bl)
                {
                    var sc = ColorManager.SetColorDB(path, iconFolderPath, true);
                    // The icon reference built by TryApplyIcon, including any index suffix, is
                    // stored as the record's base icon.
                    sc.SetBaseFC(icn);
                    sc.SetMenuObjName(menuObjName);
                    colorData.Add(sc);
                }
                isChanged |= bl;
                
            }
            if(colorData.Count>0)
                ColorManager.SetColorsDB(colorData);
            return isChanged;
        }
        
        
        #endregion

        #region 私有方法

        /// <summary>
        /// 获取颜色rccd
        /// </summary>
        private static RcResult GetRccdata(string folderPath, Color color)
        {
            // Transparent skips dispatching. A folder that is not read-only yields null; a
            // read-only one yields a plain result with VipEffect off. The folder is not changed
            // here.
            if (color == Color.Transparent)
            {
                if (!FolderManager.IsFolderReadOnly(folderPath))
                    return null;
                return new RcResult()
                {
                    VipEffect = false
                };

            }
            var r_ = RequestSource.ShellMenu;
            // The effect is used only if the configuration supports it and EffectManager allows it
            // for this folder.
            var isvip = IconLocation.Instance().GetConfig().SupportsVipEffect();
            isvip &= EffectManager.VipEffect(folderPath, r_);
            var rc = new RcData()
            {
                VipEffect = isvip,
                Color = color,
                Path = folderPath
            };
            rc.SetSource(r_);
            var cd = RcDispatcher.Dispatch(rc);
            var color_ = cd.GetIconFile();
            // When the result has an override icon file, that file is what gets written to the
            // folder.
            if (cd.HasOverride())
                color_ = cd.GetOverrideIconFile();

            FolderManager.MakeWritable(folderPath);
            // Failure to set the colour turns the result into null, which callers read as this
            // folder not changed.
            if (!FolderManager.SetFolderColor(folderPath, color_, 0))
                cd = null;
            return cd;
        }

        /// <summary>
        /// 获取图标颜色rcid
        /// </summary>
        private static bool TryApplyIcon(string folderPath, string iconFolderPath, out string icn_)
        {
            var rcid = new RcIconData()
            {
                IconPath = iconFolderPath,
                Path = folderPath,
          
            };
            
            rcid.SetIconOption(iconOption);
            rcid.SetSource(RequestSource.ShellMenu);

            var cd = RcDispatcher.Dispatch(rcid);
            var color_ = cd.GetIconFile();
            if (cd.HasOverride())
                color_ = cd.GetOverrideIconFile();

            // The recorded reference uses the non-override icon file even when an override is
            // written to the folder.
            icn_ = cd.GetIconFile();
            // A non-zero index is appended after a separator; for example, index 3 gives the file
            // name, the separator, then 3. A zero index is appended only when the name lacks a
            // given ending.
            if (cd.GetIconIndex() != 0)
            {
                icn_ = icn_ + Strings.Get(372) + cd.GetIconIndex().ToString();
            }
            else if (!icn_.EndsWith(Strings.Get(1558)))
            {
                icn_ = icn_ + Strings.Get(372) + cd.GetIconIndex().ToString();
            }

            FolderManager.MakeWritable(folderPath);
            return FolderManager.SetFolderColor(folderPath, color_, cd.GetIconIndex());
        }

        #endregion
    }
}
