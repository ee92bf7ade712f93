/*
 * Handles colouring of image files: Init loads stored file records into RecordsData and keeps them
 * current through the record manager's change event, and the style command or a direct call passes
 * paths to ApplyFileStyles. That method filters the paths through the license report and image
 * loading, and gathers every problem into one error message. It then uses the first loadable image
 * as the preview and opens the style window for the loadable paths only.
 */
using App.Io;
using App.Text;
using Dialogs2;
using FileDialogs;
using FileRecords;
using FileRecordSources;
using ImageLoading;
using LaunchModes;
using LicenseNotices;
using Localization2;
using StyledPathRecords;
using RecordViews;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using UpdateChecks;
using VisualEffects;

namespace FileStyling
{
    /// <summary>
    /// 图片文件颜色
    /// </summary>
    public class FileStylePlugin : RecordListViewModel
    {
        public override void Init()
        {
            base.Init();
            var list = FileRecordSource.GetCustomFileColor();
            if (list != null)
            {
                // RecordsData is replaced only when the source returns a list; on null, whatever
                // base.Init left there stays.
                RecordsData = new System.Collections.ObjectModel.ObservableCollection<RecordItem>(list);
            }

            FileRecordSource.GetFileRecordManager().FileRecordChange += RGBFile_FileRecordChange;
        }

        private void RGBFile_FileRecordChange(List<FileRecord> obj)
        {
            UpdateRecords(obj);
        }

        protected override string OnChangeStyleCommand()
        {
            var cfgValue = base.OnChangeStyleCommand();
            // The value from the base command becomes the start location for the multi-file
            // picker, because isAdd is true.
            ApplyFileStyle(cfgValue, true);
            return cfgValue;
        }

        protected override bool ValidatePermission()
        {
            return UpdateChecker.TryStartUpdate(EntryKind.File, false);
        }

        protected override void BeforeShowStyleWindow()
        {
            // File launch mode is set and VipEffect turned off before the base call; the folder
            // plugin turns VipEffect on instead.
            EffectState.GetEffectSettings().SetLaunchMode(LaunchMode.File);
            EffectState.VipEffect = false;

            EffectState.GetEffectSettings().GetSelectFilePaths();
            base.BeforeShowStyleWindow();
        }



        public void ApplyFileStyles(List<string> list, bool isAdd = false)
        {
            // With isAdd, only list[0] is used, as the picker's start path, and the picker's
            // result replaces the list.
            if (isAdd)
            {
                //用户选择的路径
                list = FileDialogHelper.PickMultipleFiles(list[0]);
            }

            if (list == null || list.Count == 0)
            {
                return;
            }

            var error = LicenseMessages.BuildReport(list, out List<string> allowPath);

            // The method stops here only when there is an error and no path was allowed; a partial
            // error is kept and shown together with file type errors below.
            if (!string.IsNullOrEmpty(error) && allowPath.Count == 0)
            {
                MessageBoxHelper.ShowError(error);
                return;
            }


            //找到第一个 有效图片
            var errorSuffix = "";
            Bitmap bitmap = null;
            List<string> newValidPath = new List<string>();


            // Example: allowed a.png, b.txt and c.jpg, where b.txt fails to load, give errorSuffix
            // ".txt、", a bitmap from a.png and newValidPath a.png, c.jpg.
            foreach (var path in allowPath)
            {
                var suffix = Path.GetExtension(path).ToLower();
                var bm = ImageLoader.GetValidImage(path);
                if (bm == null)
                {
                    errorSuffix += $"{suffix}{"、"}";
                    continue;
                }
                if (bitmap == null)
                {
                    bitmap = bm;
                }
                newValidPath.Add(path);
            }

            if (!string.IsNullOrEmpty(errorSuffix))
            {
                // The trailing separator is trimmed, so ".txt、.doc、" is listed as ".txt、.doc".
                error += string.Format(StringExtensions.ResolveText(UiStrings.fileTypeError), errorSuffix.TrimEnd(new char[] { '、' }));
            }

            if (!string.IsNullOrEmpty(error))
            {
                MessageBoxHelper.ShowError(error);
            }

            if (newValidPath.Count == 0)
            {
                return;
            }


            //预览还是用的第一个
            BitmapFactory.SetPreviewImage(bitmap);

            ShowStyleWindow(newValidPath, false);
        }

        public void ApplyFileStyle(string path, bool isAdd = false)
        {
            ApplyFileStyles(new List<string>() { path }, isAdd);
        }
    }
}
