/*
 * Handles folder colouring: Init loads stored folder records and follows the folder record
 * manager's changes, and ApplyFolderStyle opens the style window either for one folder or for the
 * folders picked through a shell dialog.
 */
using App.Io;
using ExtendedFiles;
using FileDialogs;
using FolderRecordSources;
using LaunchModes;
using StyledPathRecords;
using RecordViews;
using System.Collections.Generic;
using UpdateChecks;
using VisualEffects;

namespace FolderStyling
{
    public class FolderStylePlugin : RecordListViewModel
    {
        public override void Init()
        {
            base.Init();
            var list = FolderRecordSource.GetCustomFolderColor();
            if (list != null)
            {
                RecordsData = new System.Collections.ObjectModel.ObservableCollection<RecordItem>(list);
            }
            else
            {
                // Unlike the file plugin, a null source result clears RecordsData rather than
                // keeping what base.Init set.
                RecordsData = null;
            }
            FolderRecordSource.GetFolderRecordManager().FolderRecordChange += FolderColor_FolderRecordChange; ;
        }

        private void FolderColor_FolderRecordChange(List<ExtendedFile> obj)
        {
            UpdateRecords(obj);
        }

        protected override string OnChangeStyleCommand()
        {
            var cfgValue = base.OnChangeStyleCommand();
            ApplyFolderStyle(cfgValue, true);
            return cfgValue;

        }
        protected override bool ValidatePermission()
        {
            return UpdateChecker.TryStartUpdate(EntryKind.Directory, false);
        }

        protected override void BeforeShowStyleWindow()
        {
            EffectState.VipEffect = true;
            EffectState.GetEffectSettings().SetLaunchMode(LaunchMode.Folder);
            // The preview is always the default folder image, set here rather than taken from the
            // chosen paths.
            BitmapFactory.SetPreviewImage(BitmapFactory.GetDefaultFolderImage());
            //创建文件夹色样式窗口
            base.BeforeShowStyleWindow();
        }

        public void ApplyFolderStyle(string folderPath, bool isAdd = false)
        {
            List<string> folders = new List<string>() { folderPath };
            if (isAdd)
            {
                // With isAdd, the given path only seeds the shell dialog, and the dialog's result
                // replaces the single-item list; only a null result stops the call.
                folders = FileDialogHelper.PickFilesWithShellDialog(folderPath);
            }
            if (folders == null)
            {
                return;
            }
            ShowStyleWindow(folders, false);
        }
    }
}
