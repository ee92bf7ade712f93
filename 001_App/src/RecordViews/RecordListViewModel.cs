/*
 * Base view model for a checkable list of path records. New records come in through UpdateRecords,
 * which copies the check state of current items onto incoming items with the same path and then
 * replaces RecordsData. Setting RecordsData raises a change notice and queues a recount of the
 * header checkbox on the dispatcher, while ApplyAllCheckedState pushes the header value down to
 * the items, and checkState marks which way a sync is running. GetExistingRecordPathsAsync sorts
 * the checked items by whether their path is on disk, removes missing ones from a store chosen by
 * runtime type, and hands the rest to ContextMenuRegistrar.
 */
using ColorManagement;
using Dialogs2;
using FileStyling;
using FolderStyling;
using MessageEnums;
using ResourceHelper;
using ResourceStrings;
using ShellIntegration;
using StylePlugin;
using VisualEffects;
using StyledPathRecords;
using FolderRecordSources;
using FileRecordSources;
using OverlayRecords;
using WindowManagement;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace RecordViews
{
    public abstract class RecordListViewModel : ViewModelBase
    {
        private ICommand _removeCommand;

        private ICommand _changeStyleCommand;

        private ICommand _hyperlinkCommand;

        private RecordItem _selectedItemRecord;

        private ObservableCollection<RecordItem> _recordsData;

        /// <summary>
        /// Set to UpdatingFromItems or ApplyingToItems while one of the two sync methods runs, and
        /// reset to None before each of them returns.
        /// </summary>
        public CheckState checkState;

        /// <summary>
        /// Tri-state value: UpdateAllCheckedState stores null when some items are checked but not
        /// all.
        /// </summary>
        private bool? _isAllChecked;
        /// <summary>
        /// Init is virtual and runs here, so an override in a derived class runs before that
        /// class's own constructor body.
        /// </summary>
        public RecordListViewModel()
        {
            _isAllChecked = false;
            Init();
            MessengerHub.Default.Register<string>(this, StringTable.GetLocalization(4820), RefreshRecords);
        }

        /// <summary>
        /// The messenger registration is only removed here, so it lasts until the object is
        /// finalized.
        /// </summary>
        ~RecordListViewModel()
        {
            MessengerHub.Default.Unregister(this);
        }

        public virtual void Init()
        {
            RemoveCommand = new RelayCommand(OnRemoveCommand);
            ChangeStyleCommand = new RelayCommand(OnChangeStyle);
            HyperlinkCommand = new ItemDoubleClickHandler(OpenHyperlink);
        }

        /// <summary>
        /// Does nothing for arguments that are not a RecordItem, and for empty or virtual paths. An
        /// existing file or folder is opened through the shell, and any other path shows a warning.
        /// </summary>
        private static void OpenHyperlink(object selectModel)
        {
            var record = selectModel as RecordItem;
            if (record == null)
            {
                return;
            }

            var path = record.Path;
            if (!string.IsNullOrEmpty(path) && !ShellHelper.PathIsVirtualPath(path))
            {
                if (File.Exists(path) || Directory.Exists(path))
                {
                    Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
                }
                else
                {
                    MessageBoxHelper.Show(ThemeLoader.FindResource(StringTable.GetLocalization(19626)), MessageIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Returns the selected path only if it exists as a file or folder. It returns null when
        /// nothing is selected or the path is gone. OnChangeStyle discards the returned value.
        /// </summary>
        protected virtual string OnChangeStyleCommand()
        {
            string path = null;
            if (SelectedItemRecord != null)
            {
                path = SelectedItemRecord.Path;
                if (!Directory.Exists(path) && !File.Exists(path))
                {
                    path = null;
                }
            }

            return path;
        }

        /// <summary>
        /// Chooses the store by exact runtime type, so a subclass of these plugin types, or any
        /// other type, removes nothing.
        /// </summary>
        protected void RemoveMissingRecords(List<string> paths)
        {
            var vmType = GetType();
            if (vmType == typeof(StyleChangePlugin))
            {
                RecordService.Instance.RemoveRecords(paths);
            }
            else if (vmType == typeof(FileStylePlugin))
            {
                FileRecordSource.Instance.RemoveRecords(paths);
            }
            else if (vmType == typeof(FolderStylePlugin))
            {
                FolderRecordSource.Instance.RemoveRecords(paths);
            }
        }

        /// <summary>
        /// Only checked items are considered. For example, with three checked items of which one
        /// path is missing, the missing path is removed from its store, the other two go to the
        /// registrar, and a list of two is returned. The method returns null when RecordsData is
        /// null, when nothing is checked, or when every checked path is missing.
        /// </summary>
        protected async Task<List<string>> GetExistingRecordPathsAsync()
        {
            if (RecordsData != null)
            {
                var existItems = new List<RecordItem>();
                var notExistItems = new List<string>();

                foreach (var item in RecordsData)
                {
                    if (item.IsChecked)
                    {
                        if (!File.Exists(item.Path) && !Directory.Exists(item.Path))
                        {
                            notExistItems.Add(item.Path);
                        }
                        else
                        {
                            existItems.Add(item);
                        }
                    }
                }

                // The tip is shown only when no item is checked at all.
                if (existItems.Count == 0 && notExistItems.Count == 0)
                {
                    MessageBoxHelper.ShowTip(ThemeLoader.FindResource(StringTable.GetLocalization(19592)));
                    return null;
                }

                if (notExistItems.Count > 0)
                {
                    RemoveMissingRecords(notExistItems);
                }

                if (existItems.Count > 0)
                {
                    var paths = existItems.Select(x => x.Path).ToList();
                    // StyleChangePlugin registers the paths, while every other type adds them.
                    if (GetType() == typeof(StyleChangePlugin))
                    {
                        await ContextMenuRegistrar.RegisterPathsAsync(paths);
                    }
                    else
                    {
                        await ContextMenuRegistrar.AddPathsAsync(paths);
                    }
                    return paths;
                }
            }

            return null;
        }

        public ICommand RemoveCommand
        {
            get
            {
                return _removeCommand;
            }

            set
            {
                _removeCommand = value;
            }
        }

        public ICommand ChangeStyleCommand
        {
            get
            {
                return _changeStyleCommand;
            }

            set
            {
                _changeStyleCommand = value;
            }
        }

        public ICommand HyperlinkCommand
        {
            get
            {
                return _hyperlinkCommand;
            }

            set
            {
                _hyperlinkCommand = value;
            }
        }

        public RecordItem SelectedItemRecord
        {
            get
            {
                return _selectedItemRecord;
            }

            set
            {
                _selectedItemRecord = value;
            }
        }

        public ObservableCollection<RecordItem> RecordsData
        {
            get
            {
                return _recordsData;
            }
            // BeginInvoke defers the recount until the dispatcher is free, so it runs after this
            // assignment. It needs Application.Current to be set.
            set
            {
                _recordsData = value;
                RaisePropertyChanged(() => RecordsData);
                Application.Current.Dispatcher.BeginInvoke(new Action(OnRecordsDataChanged));
            }
        }

        /// <summary>
        /// A null or empty input clears the list. Otherwise each current item passes its check
        /// state to the first incoming item with the same path. For example, if the old list has A
        /// checked and the new list has A and B, the new A becomes checked and B keeps its own
        /// state. The input is enumerated several times.
        /// </summary>
        protected void UpdateRecords(IEnumerable<RecordItem> records)
        {
            if(records == null || records.Count()==0)
            {
                RecordsData = null;
                return;
            }

            if (records != null && RecordsData != null)
            {
                //让两者选中状态一致
                foreach (var item in RecordsData)
                {
                    var match = records.FirstOrDefault(itemFolder => item.Path == itemFolder.Path);
                    // Current items whose path is not in the incoming records are skipped.
                    match?.SetChecked(item.IsChecked);
                }
            }
            if (records != null)
            {
                RecordsData = new ObservableCollection<RecordItem>(records);
            }
            else
            {
                RecordsData = null;
            }
        }

        /// <summary>
        /// The default allows the action. ShowStyleWindow only asks when its vaildPermission
        /// argument is true.
        /// </summary>
        protected virtual bool ValidatePermission()
        {
            return true;
        }

        protected virtual void BeforeShowStyleWindow()
        {

        }

        protected void ShowStyleWindow(List<string> paths, bool vaildPermission = false)
        {
            if (vaildPermission && !ValidatePermission())
            {
                return;
            }
            // The shared effect settings are put into batch mode and given the paths first, then
            // the hook runs, and then the window opens.
            EffectState.GetEffectSettings().SetBatchMode(true);
            EffectState.GetEffectSettings().SetPaths(paths);
            BeforeShowStyleWindow();
            WindowManager.ShowWindow(new ColorManagerWindow());
        }

        /// <summary>
        /// Sets the header from the item counts. With 5 items, 0 checked gives false, 5 checked
        /// gives true, and 2 checked gives null. An empty collection gives false, because the count
        /// of 0 matches first.
        /// </summary>
        public void UpdateAllCheckedState()
        {
            checkState = CheckState.UpdatingFromItems;
            if (RecordsData == null)
            {
                IsAllChecked = false;
                checkState = CheckState.None;
            }
            else
            {
                bool? v = null; 
                int count = RecordsData.Count(item => item.IsChecked);
                if (count == 0)
                {
                    v = false;
                }
                else if (count == RecordsData.Count)
                {
                    v = true;
                }
                //通知
                if (IsAllChecked != v)
                {
                    IsAllChecked = v;
                }
            }
            checkState = CheckState.None;
        }

        /// <summary>
        /// Pushes the header value down to every item. A null (mixed) header counts as false, so
        /// applying it unchecks every item and sets the header to false.
        /// </summary>
        public void ApplyAllCheckedState()
        {
            checkState = CheckState.ApplyingToItems;
            if (RecordsData == null)
            {
                IsAllChecked = false;
                checkState = CheckState.None;
            }
            else
            {
                var sign = _isAllChecked is bool boo ? boo : false;
                foreach (var item in RecordsData)
                {
                    if (item.IsChecked != sign)
                    {
                        item.SetChecked(sign);
                    }
                }
                IsAllChecked = sign;
                checkState = CheckState.None;
            }
        }

        public bool? IsAllChecked
        {
            get
            {
                return _isAllChecked;
            }
            set
            {
                _isAllChecked = value;
                RaisePropertyChanged(() => IsAllChecked);
            }
        }

        /// <summary>
        /// Clearing the list and adding the same items back raises Reset and Add notices, so bound
        /// views redraw without the items changing.
        /// </summary>
        private void RefreshRecords(string s)
        {
            if (RecordsData == null)
            {
                return;
            }
            var re = RecordsData.ToList();
            RecordsData.Clear();
            foreach (var item in re)
            {
                RecordsData.Add(item);
            }
        }

        /// <summary>
        /// Starts GetExistingRecordPathsAsync without awaiting it, so the command returns before
        /// the checks and registration finish, and the returned paths are dropped.
        /// </summary>
        private void OnRemoveCommand()
        {
            GetExistingRecordPathsAsync();
        }

        private void OnChangeStyle()
        {
            OnChangeStyleCommand();
        }

        /// <summary>
        /// Runs from the dispatcher queue that the RecordsData setter fills.
        /// </summary>
        private void OnRecordsDataChanged()
        {
            UpdateAllCheckedState();
        }
    }
}
