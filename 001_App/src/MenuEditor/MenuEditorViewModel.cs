/*
 * Backs a menu editor view that edits a single-root tree of SystemMenuItem entries loaded from
 * storage, using a set of icon presets taken from another view model's root menu and an editable
 * working copy held in CurrentMenu. SetCurrentMenu records the chosen tree entry, matches it to a
 * preset and copies it into CurrentMenu. The add, update and delete commands check that copy with
 * CheckMenu, change the tree, renumber sibling Index values as 1-based positions and write the
 * whole tree back through SaveMenus. Broworse fills CurrentMenu.IconPath from a picked file, and
 * Reset writes default files into the storage path resolved once per process. Add, Update and
 * Delete dereference _currentSelectedMenu, so SetCurrentMenu must have run with a non-null entry
 * first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CyneBex.Common.Models;
using App.Text;
using Dialogs2;
using FileDialogs;
using GroupItems;
using IconEditing;
using WindowManagement;
using Localization2;
using MenuIcons;
using MessageEnums;
using ResourceStrings;
using SystemItems;


namespace MenuEditor
{
    public class MenuEditorViewModel : ViewModelBase
    {
        private ICommand _broworseCommand;
        private ICommand _addCommand;
        private ICommand _updateCommand;
        private ICommand _deleteCommand;
        /// <summary>
        /// Working copy bound to the form; the tree changes only when Add clones it or Update
        /// copies it into the selected entry.
        /// </summary>
        private SystemMenuItem _currentMenu;
        /// <summary>
        /// Preset chosen from RigthMenu; its setter also writes into CurrentMenu, so CurrentMenu
        /// must exist before it is set.
        /// </summary>
        private MenuGroup _currentRigthMenu;
        /// <summary>
        /// The real tree entry being edited; it is null until SetCurrentMenu receives a non-null
        /// entry.
        /// </summary>
        private SystemMenuItem _currentSelectedMenu;
        private Visibility _resetMenuVisibility;
        private ObservableCollection<MenuGroup> _rigthMenu;
        private ObservableCollection<SystemMenuItem> _menus;
        /// <summary>
        /// Static, so it is resolved once in the static constructor and shared with the static
        /// Reset method.
        /// </summary>
        private static string _storagePath;

        public ICommand BroworseCommand { get => _broworseCommand; }

        public ICommand AddCommand { get => _addCommand; }

        public ICommand UpdateCommand { get => _updateCommand; }

        public ICommand DeleteCommand { get => _deleteCommand; }

        /// <summary>
        /// Raises no change notification; the same instance is kept and SetCurrentMenu copies
        /// values into it in place.
        /// </summary>
        public SystemMenuItem CurrentMenu { get => _currentMenu; set => _currentMenu = value; }

        public MenuGroup CurrentRigthMenu
        {
            get => _currentRigthMenu;
            set
            {
                _currentRigthMenu = value;
                OnPropertyChanged(() => CurrentRigthMenu);
                // A null preset, which ChangeRigthMenu sets when nothing matches, leaves the
                // working name untouched.
                if (_currentRigthMenu != null)
                {
                    CurrentMenu.Name = _currentRigthMenu.Name;
                }
            }
        }

        /// <summary>
        /// Filled once in the constructor and never notified, so replacing the collection later
        /// would not reach bindings.
        /// </summary>
        public ObservableCollection<MenuGroup> RigthMenu { get => _rigthMenu; set => _rigthMenu = value; }

        public ObservableCollection<SystemMenuItem> Menus
        {
            get => _menus;
            set
            {
                _menus = value;
                OnPropertyChanged(() => Menus);
            }
        }

        public Visibility ResetMenuVisibility
        {
            get => _resetMenuVisibility;
            set
            {
                _resetMenuVisibility = value;
                OnPropertyChanged(() => ResetMenuVisibility);
            }
        }

        static MenuEditorViewModel()
        {
            _storagePath = AppPathProvider.GetStoragePath();
        }

        public MenuEditorViewModel()
        {
            // Created first because the CurrentRigthMenu setter, Broworse and every command write
            // into it.
            CurrentMenu = new SystemMenuItem();

            _broworseCommand = new RelayCommand(() =>
            {
                Broworse();
            });

            _addCommand = new RelayCommand<string>(a =>
            {
                Add(a);
            });

            _updateCommand = new RelayCommand(() =>
            {
                Update();
            });

            _deleteCommand = new RelayCommand(() =>
            {
                Delete();
            });

            RigthMenu = new ObservableCollection<MenuGroup>();

            // Only the top-level groups are copied; ChangeRigthMenu searches their Children for
            // the actual presets.
            foreach (MenuGroup rigthMenu in MenuEditor2.MenuEditorViewModel.CreateRootMenu().Children)
            {
                RigthMenu.Add(rigthMenu);
            }

            LoadMenus();
        }

        private void Add(string action)
        {
            if (!CheckMenu())
            {
                return;
            }
            // The argument is compared case-insensitively with "True": "true" or "TRUE" add a
            // child of the selected entry, while null or any other text adds a sibling.
            bool addSubMenu = action?.ToLower() == bool.TrueString.ToLower();
            AddMenu(addSubMenu);
            // UpdateChildrenIndex has an empty body, so the renumbering that matters happens
            // inside AddMenu.
            UpdateChildrenIndex();
        }

        private void Update()
        {
            if (!CheckMenu())
            {
                return;
            }

            // Only direct children of the root are checked for a clashing name, and the selected
            // entry may keep its own name.
            foreach (SystemMenuItem menu in Menus[0].Children)
            {
                if (menu != _currentSelectedMenu && menu.Name == CurrentMenu.Name)
                {
                    MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.duplicateName), MessageIcon.Warning);
                    return;
                }
            }

            // The requested position is read and compared with the stored one before
            // CopySystemMenuItem writes the working copy into the selected entry.
            int index = CurrentMenu.Index;
            bool updateIndex = index != _currentSelectedMenu.Index;
            MenuIconMapper.CopySystemMenuItem(CurrentMenu, _currentSelectedMenu);

            // A matched preset's colour and path override whatever icon values were copied from
            // the form, and the image is refreshed.
            if (CurrentRigthMenu != null)
            {
                _currentSelectedMenu.IconColor = CurrentRigthMenu.IconColor;
                _currentSelectedMenu.IconPath = CurrentRigthMenu.IconPath;
                _currentSelectedMenu.RaiseImageChanged();
            }

            SystemMenuItem parentMenu = _currentSelectedMenu.GetParent();

            // The root has no parent, so its position is never changed.
            if (updateIndex && parentMenu != null)
            {
                int oldIndex = parentMenu.Children.IndexOf(_currentSelectedMenu);
                // The 1-based request becomes a 0-based slot: below 1 gives 0, above Count gives
                // the last slot, otherwise it is reduced by one. With 4 siblings, a request of 7
                // gives slot 3 and a request of 2 gives slot 1.
                if (index < 1)
                {
                    index = 0;
                }
                else if (index > parentMenu.Children.Count)
                {
                    index = parentMenu.Children.Count - 1;
                }
                else
                {
                    index--;
                }
                // The entry trades places with the sibling at the target slot and the others stay
                // put. In [A,B,C,D], moving A to slot 2 gives [C,B,A,D], with A.Index 3 and
                // C.Index 1.
                if (oldIndex >= 0 && oldIndex != index)
                {
                    SystemMenuItem swapMenu = parentMenu.Children[index];
                    parentMenu.Children[index] = _currentSelectedMenu;
                    parentMenu.Children[oldIndex] = swapMenu;
                    _currentSelectedMenu.Index = index + 1;
                    swapMenu.Index = oldIndex + 1;
                    // Keeps the form showing the position actually stored.
                    CurrentMenu.Index = _currentSelectedMenu.Index;
                }
            }

            SaveMenus();
            UpdateChildrenIndex();
        }

        private void Delete()
        {
            // The name is wrapped in a string table entry on both sides; any answer other than No
            // goes ahead.
            if (MessageBoxHelper.Confirm(string.Format(StringExtensions.ResolveText(UiStrings.deleteConfirm), StringTable.GetString(5164) + _currentSelectedMenu.Name + StringTable.GetString(5164))) == MessageBoxResult.No)
            {
                return;
            }
            SystemMenuItem parentMenu = _currentSelectedMenu.GetParent();
            // The root has no parent, so it yields -1 and can never be deleted.
            int index = parentMenu?.Children.IndexOf(_currentSelectedMenu) ?? -1;
            if (index < 0)
            {
                return;
            }
            parentMenu.Children.Remove(_currentSelectedMenu);
            // Only siblings after the removed slot are renumbered. Removing slot 1 from [A,B,C]
            // leaves C with Index 2.
            for (int i = index; i < parentMenu.Children.Count; i++)
            {
                parentMenu.Children[i].Index = i + 1;
            }
            SaveMenus();
            UpdateChildrenIndex();
        }

        /// <summary>
        /// Every failed check shows its own warning, so several dialogs can appear in a row before
        /// false is returned.
        /// </summary>
        private bool CheckMenu()
        {
            bool r = true;
            if (CurrentMenu.IconType == IconType.SvgIcon)
            {
                if (string.IsNullOrEmpty(CurrentMenu.IconPath))
                {
                    MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.selectIcon), MessageIcon.Warning);
                    r = false;
                }
            }
            else if (CurrentMenu.IconType == IconType.EmbedIcon)
            {
                if (string.IsNullOrEmpty(CurrentMenu.IconColor))
                {
                    MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.selectColor), MessageIcon.Warning);
                    r = false;
                }
            }
            else
            {
                // Entries without an SVG or embedded icon pass only when IsSystemMenu is 1, which
                // LoadMenus sets for action types 1 and 2.
                if (CurrentMenu.IsSystemMenu != 1)
                {
                    MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.selectIconType), MessageIcon.Warning);
                    r = false;
                }
            }
            if (string.IsNullOrEmpty(CurrentMenu.Name))
            {
                MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.menuNameEmpty), MessageIcon.Warning);
                r = false;
            }
            return r;
        }

        private void UpdateChildrenIndex() { }

        private void AddMenu(bool addSubMenu)
        {
            SystemMenuItem parentMenu;
            // The new entry is a clone of the working copy with a string table suffix added to its
            // name, so the selected entry itself stays unchanged.
            SystemMenuItem addMenu = CurrentMenu.Clone();
            addMenu.Name += StringTable.GetString(26352);
            if (addSubMenu)
            {
                parentMenu = _currentSelectedMenu;
                // A leaf may have no child list yet, so one is created before the insert below.
                if (parentMenu.Children == null)
                {
                    parentMenu.Children = new ObservableCollection<SystemMenuItem>();
                }
                parentMenu.IsExpanded = true;
                addMenu.Leave += 1;
            }
            else
            {
                // A sibling of the root cannot exist, so adding one there does nothing.
                parentMenu = _currentSelectedMenu.GetParent();
                if (parentMenu == null)
                {
                    return;
                }
            }
            int index = addMenu.Index;
            // Unlike Update, a request above Count appends at the end. With 3 children, Index 9
            // inserts at slot 3 and Index 0 inserts at the front.
            if (index < 1)
            {
                index = 0;
            }
            else if (index > parentMenu.Children.Count)
            {
                index = parentMenu.Children.Count;
            }
            else
            {
                index -= 1;
            }
            addMenu.SetParent(parentMenu);
            addMenu.IsSelected = true;
            if (addMenu.Children == null)
            {
                addMenu.Children = new ObservableCollection<SystemMenuItem>();
            }
            parentMenu.Children.Insert(index, addMenu);
            // The loop below overwrites this value, so the new entry ends with Index equal to slot
            // plus one, and every later sibling shifts up by one.
            addMenu.Index = index;
            for (int i = index; i < parentMenu.Children.Count; i++)
            {
                parentMenu.Children[i].Index = i + 1;
            }
            SaveMenus();
        }

        public void Broworse()
        {
            // A null result means no file was chosen, and the icon path is left as it was.
            string iconPath = FileDialogHelper.PickFileFilterOne();
            if (iconPath != null)
            {
                string sourcePath = iconPath;
                string fileType = System.IO.Path.GetExtension(iconPath).ToLower();
                // Three extensions taken from the string table go through IconSaveWindow, and the
                // saved path is used only when that dialog is confirmed.
                if (fileType == StringTable.GetString(26360) || fileType == StringTable.GetString(8126) || fileType == StringTable.GetString(26372))
                {
                    IconSaveWindow iconSaveWindow = new IconSaveWindow(iconPath);
                    if (WindowManager.ShowDialog(iconSaveWindow) != true)
                    {
                        return;
                    }
                    sourcePath = iconSaveWindow.GetSavedPath();
                }
                else
                {
                    sourcePath = iconPath;
                }
                CurrentMenu.IconPath = sourcePath;
            }
        }

        public void SetCurrentMenu(SystemMenuItem menu)
        {
            if (menu == null)
            {
                return;
            }
            _currentSelectedMenu = menu;
            // Preset matching runs before the copy, so values the CurrentRigthMenu setter writes
            // into CurrentMenu can be overwritten by the entry's own values.
            ChangeRigthMenu(menu);
            MenuIconMapper.CopySystemMenuItem(menu, CurrentMenu);
        }

        /// <summary>
        /// This clears the selection flags in order until a match is found. It stops at the first
        /// preset whose non-empty colour, or else non-empty path, equals the entry's, so later
        /// presets keep their earlier flags. If nothing matches, CurrentRigthMenu is cleared.
        /// </summary>
        private void ChangeRigthMenu(SystemMenuItem menu)
        {
            foreach (MenuGroup rigthmenu in RigthMenu)
            {
                foreach (MenuGroup child in rigthmenu.Children)
                {
                    child.IsSelected = false;
                    if (!string.IsNullOrEmpty(child.IconColor) && child.IconColor == menu.IconColor)
                    {
                        // Assigning through the property also copies the preset's name into
                        // CurrentMenu.
                        CurrentRigthMenu = child;
                        child.IsSelected = true;
                        return;
                    }
                    if (!string.IsNullOrEmpty(child.IconPath) && child.IconPath == menu.IconPath)
                    {
                        CurrentRigthMenu = child;
                        child.IsSelected = true;
                        return;
                    }
                }
            }
            CurrentRigthMenu = null;
        }

        private void LoadMenus()
        {
            IconSource storageMenu = AppPathProvider.LoadMenu();
            // The root is built here rather than loaded, with IsSystemMenu -1 so it counts neither
            // as a system nor as a user entry.
            SystemMenuItem menu = new SystemMenuItem()
            {
                ItemHeight = 35,
                ImageWidth = 32,
                IsExpanded = true,
                IsSelected = true,
                IsSystemMenu = -1,
                Name = storageMenu.GetText(),
                Children = new ObservableCollection<SystemMenuItem>()
            };
            ImageSource imageSource = BitmapSourceFactory.Create(EmbeddedResources.GetStream(StringTable.GetString(26384)));
            menu.SetImage(imageSource);
            foreach (IconSource child in storageMenu.GetChildren())
            {
                SystemMenuItem c = new SystemMenuItem(child, 1) { IsExpanded = true };
                c.SetParent(menu);
                c.Index = child.GetIndex();
                SystemMenuItem c1 = c;
                // Action types 1 and 2 are flagged as system menus, which lets CheckMenu accept
                // them without an icon type.
                c1.IsSystemMenu = child.GetActionType() == 1 || child.GetActionType() == 2 ? 1 : 0;
                menu.Children.Add(c1);
            }
            List<SystemMenuItem> nodes = new List<SystemMenuItem>() { menu };
            // Menus always holds exactly this one root, which Update and SaveMenus reach as
            // Menus[0].
            Menus = new ObservableCollection<SystemMenuItem>(nodes);
        }

        private void SaveMenus()
        {
            // The whole tree is rebuilt from the root's name and each direct child's ToData and
            // then written in one save.
            SystemMenuItem menu = Menus[0];
            IconSource storageMenu = new IconSource();
            storageMenu.SetText(menu.Name);
            storageMenu.SetChildren(new List<IconSource>());
            IconSource storageChildren = storageMenu;
            foreach (SystemMenuItem child in menu.Children)
            {
                storageChildren.GetChildren().Add(child.ToData());
            }
            AppPathProvider.SaveMenu(storageChildren, null);
        }

        /// <summary>
        /// Only the files are overwritten; Menus in a live instance is not reloaded here.
        /// </summary>
        public static void Reset()
        {
            IconFileWriter.Write(DefaultFiles.GetExecutable(), System.IO.Path.Combine(_storagePath, StringTable.GetString(26408)));
            IconFileWriter.Write(DefaultFiles.GetJsonFile(), System.IO.Path.Combine(_storagePath, StringTable.GetString(26422)));
        }
    }
}
