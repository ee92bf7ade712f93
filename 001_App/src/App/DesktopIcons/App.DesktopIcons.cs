/*
 * Lets the user list, add, edit and delete custom file icons stored in the app config. LoadIcons
 * fills an observable list from the config when the view model is built. Each command acts on that
 * list, updates the stored icon file and the context-menu registration, and then calls SaveIcons.
 * SaveIcons writes the whole list back to the config and may restart the shell. Because SaveIcons
 * copies FileIconList, every change must reach the list before SaveIcons is called.
 */
using ShellIntegration;
using IconEditUI;
using IconStorage;
using App.Text;
using FileIcons;
using FileTypes;
using ModelSync;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using IconModels;

namespace App.DesktopIcons
{
    public class IconManagerViewModel : ViewModelBase
    {
        private ObservableCollection<IconItemBase> _fileIconList;
        private ICommand _editCommand;
        private ICommand _addCommand;
        private ICommand _delCommand;
        private ICommand _itemDoubleClick;
        public IconManagerViewModel()
        {
            LoadIcons();
        }
        public ObservableCollection<IconItemBase> FileIconList { get => _fileIconList; set => _fileIconList = value; }

        /// <summary>
        /// Commands are created on first access and cached. ItemDoubleClick reuses EditIcon, so a
        /// double-click edits the selected item.
        /// </summary>
        public ICommand EditCommand => _editCommand ?? (_editCommand = new RelayCommand(EditIcon));

        public ICommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddIcon));

        public ICommand DelCommand => _delCommand ?? (_delCommand = new RelayCommand(DeleteIcon));

        public ICommand ItemDoubleClick => _itemDoubleClick ?? (_itemDoubleClick = new RelayCommand(EditIcon));

        private void LoadIcons()
        {
            _fileIconList = new ObservableCollection<IconItemBase>();
            // Each config entry's name is the key used to load its image through FileIconLoader.
            foreach (var item in AppContext.GetInstance().GetConfig().GetFileIcons())
            {
                var icon = new IconItemBase();
                icon.SetName(item.GetName());
                icon.SetIsEnable(item.GetIsEnable());
                icon.SetIcon(FileIconLoader.LoadIcon(item.GetName()));
                FileIconList.Add(icon);
            }
        }

        private void SaveIcons(bool needRestart)
        {
            // The whole current list replaces the config's icon set and is then persisted. A
            // restart follows only when the caller passes true.
            AppContext.GetInstance().GetConfig().SetFileIcons(new List<IconItemView>(FileIconList));
            AppContext.SaveConfig();
            if (needRestart)
            {
                RestartShell();
            }
        }

        private void AddIcon()
        {
            IconEditWindow editWindow = new IconEditWindow(null);
            if (WindowManager.ShowDialog(editWindow) == true)
            {
                IconItem item = editWindow.GetResult();
                // The chosen image is kept two ways: as an icon file under the item's name, and as
                // a bitmap for the list display.
                IImageData icon = IconExtractor.Extract(item.IconPath);
                IconFileStore.SaveIcon(item.Name, icon.ToIcon());
                var i = new IconItemBase();
                i.SetName(item.Name);
                i.SetIsEnable(item.IsEnable);
                i.SetIcon(IconExtractor.ToBitmap(icon));
                FileIconList.Add(i);
                if (i.GetIsEnable())
                {
                    // Context-menu registration and the shell restart in SaveIcons happen only for
                    // enabled items.
                    ContextMenuRegistrar.RegisterFileTypesAsync(true, new List<string> { i.GetName() });
                }
                SaveIcons(i.GetIsEnable());
            }
        }
        private void DeleteIcon()
        {
            var model = GetSelectedItem();
            if (model == null)
            {
                return;
            }
            // The confirm prompt wraps the name between two copies of the same string table entry.
            // Answering No leaves the list, files and config unchanged.
            if (Dialogs2.MessageBoxHelper.Confirm(string.Format(StringExtensions.ResolveText(Localization2.UiStrings.askDeleteItem), ResourceStrings.StringTable.GetString(5164) + model.GetName() + ResourceStrings.StringTable.GetString(5164))) == MessageBoxResult.No)
            {
                return;
            }
            IconFileStore.DeleteIcon(model.GetName());
            FileIconList.Remove(model);
            if (model.GetIsEnable())
            {
                ContextMenuRegistrar.RegisterFileTypesAsync(false, new List<string> { model.GetName() });
            }
            SaveIcons(model.GetIsEnable());
        }

        private void EditIcon()
        {
            var model = GetSelectedItem();
            if (model == null)
            {
                return;
            }
            IconEditWindow win = new IconEditWindow(model);
            if (WindowManager.ShowDialog(win) == true)
            {
                IconItem tempItem = win.GetResult();
                // oldEnable is true when the edited name differs from the current one, ignoring
                // case. For example, renaming Doc to doc gives false.
                bool oldEnable = model.GetName().ToLower() != tempItem.Name.ToLower();
                // Nothing happens when no new image was chosen and the name did not change.
                if (!(string.IsNullOrEmpty(tempItem.IconPath) && !oldEnable))
                {
                    bool wasEnabled = false;
                    // wasEnabled comes from the config entry with the exact same name. If there is
                    // no match, it stays false.
                    var find = AppContext.GetInstance().GetConfig().GetFileIcons().FirstOrDefault(item => item.GetName() == model.GetName());
                    if (find != null)
                    {
                        wasEnabled = find.GetIsEnable();
                    }
                    System.Drawing.Icon newIcon = null;
                    System.Drawing.Bitmap temImg = model.GetIcon();
                    string old = FileTypeRegistry.GetIconPath(model.GetName());
                    if (!string.IsNullOrEmpty(tempItem.IconPath))
                    {
                        var Icon = IconExtractor.Extract(tempItem.IconPath);
                        newIcon = Icon.ToIcon();
                        temImg = IconExtractor.ToBitmap(Icon);
                        if (wasEnabled)
                        {
                            // For an enabled type, the new image also overwrites the file at the
                            // icon path the registry currently holds.
                            Icon.Save(old);
                        }
                    }
                    IconFileStore.RenameIcon(model.GetName(), tempItem.Name, newIcon);
                    if (oldEnable)
                    {
                        // On a rename, the old name is queued for removal. If the type was
                        // enabled, the new name is queued for addition. Both go in one batch keyed
                        // by false and true.
                        var data = new Dictionary<bool, List<string>>
                        {
                            { false , new List<string>{ model.GetName()}}
                        };
                        FileTypeRegistry.Unregister(model.GetName(), false, true);
                        if (wasEnabled)
                        {
                            data.Add(true, new List<string> { tempItem.Name });
                        }
                        ContextMenuRegistrar.ApplyBuiltinDataAsync(data);
                    }
                    model.SetName(tempItem.Name);
                    model.SetIcon(temImg);
                    model.Refresh();
                    // SaveIcons restarts the shell only for an enabled item that was renamed. An
                    // enabled item that only got a new image restarts the app directly below
                    // instead.
                    SaveIcons(oldEnable && wasEnabled);
                    if (!oldEnable && wasEnabled)
                    {
                        AppRestarter.Restart();
                    }
                }
            }
        }
        private void RestartShell()
        {
            ModelSyncHelper.ShowNotice();
            Thread.Sleep(100);
            AppRestarter.Restart();
        }

        private IconItemBase GetSelectedItem()
        {
            // Only the first selected item is used. When none is selected, edit and delete do
            // nothing.
            return FileIconList.FirstOrDefault(item => item.GetIsSelected());
        }
    }
}
