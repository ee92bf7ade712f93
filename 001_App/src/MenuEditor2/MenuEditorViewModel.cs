/*
 * Backs a menu editor that edits a tree of MenuGroup items and writes it back to the JSON menu
 * source. CreateRootMenu builds a root at Leave 0 from AppPathProvider's JSON, with one level-1
 * child per entry and 1-based Index values. CurrentMenu is an edit buffer kept apart from the
 * tree: SetSelectedMenu copies the clicked item into it, and the add and update commands write it
 * back into the tree. Add, update, delete and drag completion each end in DragEnd, which
 * serializes the root's children and saves them. OwnerDropHandler lets a drop go ahead only
 * between items of equal Leave.
 */
using App.DragDrop.Model;
using App.Flags.Keys;
using App.Text;
using CyneBex.Common.Models;
using CyneBex.ViewModel;
using OwnerDragHandler = CyneBex.ViewModel.OwnerDragHandler;
using Dialogs2;
using ViewModelSupport;
using FileDialogs;
using GroupItems;
using IconEditing;
using WindowManagement;
using Localization2;
using MenuIcons;
using MessageEnums;
using ResourceStrings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace MenuEditor2
{
    public class MenuEditorViewModel : ViewModelBase
    {

        /// <summary>
        /// The commands and drag handlers are wired to the methods below, and RigthMenu holds only
        /// the root, so the code reads RigthMenu[0] as the whole tree.
        /// </summary>
        public MenuEditorViewModel()
        {

            CurrentMenu = new MenuGroup();
            broworseCommand = new RelayCommand(BrowseIcon);
            addCommand = new RelayCommand<string>(ButtonAddCommand);
            updateCommand = new RelayCommand(ButtonUpdate);
            deleteCommand = new RelayCommand(ButtonDelete);

            OwnerDragHandler = new OwnerDragHandler(DragEnd);
            OwnerDropHandler = new OwnerDropHandler();

            MenuGroup initMenu = CreateRootMenu();
            RigthMenu = new ObservableCollection<MenuGroup>();
            RigthMenu.Add(initMenu);
        }
        public static MenuGroup CreateRootMenu()
        {
            IconSource jsonMenu = AppPathProvider.GetJson();
            MenuGroup root = new MenuGroup()
            {
                ItemHeight= 35, 
                ImageWidth = 32,
                IsExpanded = true, 
                IsSelected = true,
                Leave=0,
                Name = "JsonMenu", 
                Children = new ObservableCollection<MenuGroup>()
            };

            ImageSource image = BitmapSourceFactory.LoadSVG(SvgResources.GetSvg(StringTable.Get(26384)));
            root.SetImage(image);
            int i = 1;
            foreach (IconSource item in jsonMenu.GetChildren())
            {
                // Each top-level entry is built at level 1, and Index counts from 1 in JSON order,
                // so the third entry gets Index 3.
                MenuGroup subItem = new MenuGroup(item, 1)
                {
                    GroupStyleType = item.GetGroupStyleType(), 
                    IsExpanded = true ,
                };
                subItem.SetParent(root);
                subItem.Index = i;
                MenuGroup childItem = subItem;
                root.Children.Add(childItem);
                i++;
            }
            return root;
        }

        private ICommand broworseCommand;
        private ICommand addCommand;
        private ICommand updateCommand;
        private ICommand deleteCommand;
        private ICommand doubleClickCommand;
        public ICommand BroworseCommand => broworseCommand;
        public ICommand AddCommand => addCommand;
        public ICommand UpdateCommand => updateCommand;
        public ICommand DeleteCommand => deleteCommand;

        public ICommand GetDoubleClickCommand()
        {
            return doubleClickCommand;
        }

        public OwnerDropHandler OwnerDropHandler { get; set; }
        public OwnerDragHandler OwnerDragHandler { get; set ; }

        MenuGroup selectedClickMenu;
        ObservableCollection<MenuGroup> rigthMenu;

        MenuGroup currentMenu;
        public MenuGroup CurrentMenu { get => currentMenu; set { currentMenu = value; } }

        /// <summary>
        /// A null item is ignored, which leaves both the selection and the edit buffer as they
        /// were.
        /// </summary>
        public void SetSelectedMenu(MenuGroup item)
        {
            if (item == null)
            {
                return;
            }
            selectedClickMenu = item;
            MenuIconMapper.CopyGroupedMenuItem(selectedClickMenu, CurrentMenu);
        }

        public ObservableCollection<MenuGroup> RigthMenu
        {
            get => rigthMenu;
            set { 
                rigthMenu = value;
                OnPropertyChanged(() => RigthMenu);

            }
        }
        /// <summary>
        /// PNG, JPG and GIF files go through the IconSaveWindow dialog, and the path it returns
        /// replaces the picked one. Cancelling that dialog leaves IconPath unchanged. Any other
        /// extension is stored as picked.
        /// </summary>
        public void BrowseIcon()
        {

            string path = FileDialogHelper.PickFileFilterOne();
            if (path is null)
            {
                return;
            }
            string value = path;
            string ext = Path.GetExtension(path).ToLower();
         
            if ((ext == ".png" || ext == ".jpg" || ext == ".gif") )
            {
                IconSaveWindow imageViewModel = new IconSaveWindow(path);

               var windowShowResult = WindowManager.ShowDialog(imageViewModel);
               if(windowShowResult != true)
               {
                    return;
               }
               value = imageViewModel.GetFilePath();
            }
            CurrentMenu.IconPath = value;
        }
        void ButtonAddCommand(string op)
        {
            if (WhetherIsNullMenu() is false)
            {
                return;
            }
            // Only the text "true", in any case, means add as a child. Null or any other value
            // means add as a sibling.
            bool isChild = op?.ToLower()==true.ToString().ToLower() ;
            AddMenu(isChild);
            SaveMenu();
        }
      
        void ButtonUpdate()
        {
            
            if (WhetherIsNullMenu() is false)
            {
                return;
            }
            // The duplicate-name check covers only the root's direct children and skips the item
            // being edited, so deeper levels may repeat names.
            foreach (MenuGroup item in RigthMenu[0].Children)
            {
                if (!ReferenceEquals(item, selectedClickMenu) && item.Name == CurrentMenu.Name)
                {
                    MessageBoxHelper.ShowMessage(StringExtensions.ResolveText(UiStrings.duplicateName), MessageIcon.Warning);
                    return;
                }
            }

            // An image icon is copied into the resource folder under the name Index_fileName. An
            // existing file of that name is reused rather than overwritten, and IconPath then
            // points at the copy.
            if( CurrentMenu.IconType == IconType.image && !(string.IsNullOrEmpty(CurrentMenu.IconPath)))
            {
                string path = CurrentMenu.IconPath;               
                string fileName = Path.GetFileName(path);                
                string newPath = System.IO.Path.Combine(AppPathProvider.GetResourcePath(), StringTable.Get(5978), CurrentMenu.Index + "_" + fileName);
                if (!File.Exists(newPath))
                {
                    File.Copy(path, newPath);
                }
                CurrentMenu.IconPath = newPath;

            }

            // The comparison is made before CopyGroupedMenuItem writes the edited fields into
            // selectedClickMenu.
            var newIndex = CurrentMenu.Index;
            bool indexChangedChange = newIndex != selectedClickMenu.Index;
            MenuIconMapper.CopyGroupedMenuItem( CurrentMenu, selectedClickMenu);


            MenuGroup parentItem = selectedClickMenu.GetParent();

            if(indexChangedChange && parentItem != null)
            {
                var oldIndex = parentItem.Children.IndexOf(selectedClickMenu);
                // The 1-based Index the user typed becomes a 0-based slot, clamped to the parent's
                // range. A typed value of at most 0 goes to the first slot, and a value above
                // Count goes to the last. With 5 siblings, the selected item at slot 1 and a typed
                // Index of 4, the slot is 3. Slots 3 and 1 swap, the selected item's Index becomes
                // 4 and the displaced item's Index becomes 2.
                if (newIndex < 1)
                {
                    newIndex = 0;
                }
                else if(newIndex > parentItem.Children.Count)
                {
                    newIndex = parentItem.Children.Count-1;
                }
                else
                {
                    newIndex = newIndex - 1;
                }
                if (oldIndex >= 0 && oldIndex != newIndex)
                {
                    var swapItem = parentItem.Children[newIndex];

                    parentItem.Children[newIndex] = selectedClickMenu;
                    parentItem.Children[oldIndex] = swapItem;

                    selectedClickMenu.Index = newIndex+1;
                    swapItem.Index = oldIndex+1;

                    // The Index in the edit buffer is updated so a later update does not see a
                    // change again.
                    CurrentMenu.Index = selectedClickMenu.Index;
                }
            }

            DragEnd();
            SaveMenu();
        }
        void ButtonDelete()
        {
            MessageBoxResult r = MessageBoxHelper.ShowConfirm(string.Format(StringExtensions.ResolveText(UiStrings.deleteConfirm), "'" + selectedClickMenu.Name + "'" ));
            if (r == MessageBoxResult.No)
            {
                return;
            }
            MenuGroup parentItem = selectedClickMenu.GetParent();
            // An item with no parent, such as the root, yields -1, and nothing is deleted.
            var index = parentItem?.Children.IndexOf(selectedClickMenu) ?? -1;
            if (index < 0)
            {
                return;
            }

            parentItem.Children.Remove(selectedClickMenu);

            // Siblings after the removed slot shift up by one, and their 1-based Index values are
            // rewritten to match their new positions.
            for (int i = index; i < parentItem.Children.Count; i++)
            {
                parentItem.Children[i].Index = i + 1;
            }

            DragEnd();
            SaveMenu();
        }
  
        /// <summary>
        /// Returns true when the edit buffer can be saved. Each failed rule shows its own warning,
        /// so several messages can appear for one call. An image icon needs a path, an ico icon
        /// needs a colour, any other icon type needs a GroupStyleType other than NONE, and the name
        /// must be set in every case.
        /// </summary>
        bool WhetherIsNullMenu()
        {
            bool vaild = true;

            if (CurrentMenu.IconType == IconType.image)
            {
 
                if (string.IsNullOrEmpty(CurrentMenu.IconPath))
                {
                    MessageBoxHelper.ShowMessage(StringExtensions.ResolveText(UiStrings.selectIcon), MessageIcon.Warning);
                    vaild =  false;
                }

            }
            else if(CurrentMenu.IconType == IconType.ico)
            {
                if (string.IsNullOrEmpty(CurrentMenu.IconColor))
                {
                    MessageBoxHelper.ShowMessage(StringExtensions.ResolveText(UiStrings.selectColor), MessageIcon.Warning);
                    vaild = false;
                }
            }
            else if (CurrentMenu.GroupStyleType is FlagSet.NONE)
            {
                MessageBoxHelper.ShowMessage(StringExtensions.ResolveText(UiStrings.selectIconType), MessageIcon.Warning);

                vaild = false;
            }
            if(string.IsNullOrEmpty(CurrentMenu.Name))
            {
                MessageBoxHelper.ShowMessage(StringExtensions.ResolveText(UiStrings.menuNameEmpty), MessageIcon.Warning);
                vaild =  false;
            }
            return vaild;
        }
        void SaveMenu()
        {
        }

        #region Actions


        /// <summary>
        /// A sibling add needs the selected item to have a parent, so adding a sibling to the root
        /// does nothing. A child add places the new item under the selected item and sets its Leave
        /// one above the value cloned from the edit buffer.
        /// </summary>
        void AddMenu(bool isChild)
        {
            MenuGroup parentItem = selectedClickMenu.GetParent();
            if (parentItem is null && !isChild)
            {
                return;
            }

            var newItem = CurrentMenu.Clone();
            newItem.Name += StringTable.Get(26352);

            if (isChild)
            {
                parentItem = selectedClickMenu;
                if (parentItem.Children is null)
                {
                    parentItem.Children = new ObservableCollection<MenuGroup>();
                }
                parentItem.IsExpanded = true;
                newItem.Leave = newItem.Leave +1;
            }

            // Index here is the clone's 1-based position. A value in range inserts the new item
            // right after that position, so an Index of 2 inserts at 1-based position 3. A value
            // below 1 inserts first, and a value above Count appends.
            int newItemIndex = newItem.Index;
            if(newItemIndex<1)
            {
                newItemIndex=1;
            }
            else if (newItemIndex > parentItem.Children.Count)
            {
                newItemIndex = parentItem.Children.Count + 1;
            }
            else
            {
                newItemIndex = newItemIndex + 1;
            }
            newItem.Index = newItemIndex;
            newItem.SetParent(parentItem);
            newItem.IsSelected = true;
            if (newItem.Children is null)
            {
                newItem.Children = new ObservableCollection<MenuGroup>();
            }

            // Id is zeroed before insertion so the cloned Id does not count in the sibling
            // maximum. If every sibling's Id is 0, numbering starts from 100 times the parent's
            // Id, so a parent with Id 3 gives 301. Otherwise the new Id is one above the largest
            // sibling Id, so 305 gives 306.
            newItem.Id = 0;
            parentItem.Children.Insert(newItemIndex - 1, newItem);

            int maxId = parentItem.Children.Max(y => y.Id);
            if (maxId == 0)
            {
                maxId = 100 * parentItem.Id;
            }
            newItem.Id = maxId + 1;

            // Items after the inserted one shift down by one, and their Index values are rewritten
            // to match.
            for (int i = newItemIndex; i < parentItem.Children.Count; i++)
            {
                parentItem.Children[i].Index = i + 1;
            }
            DragEnd();
        }


        /// <summary>
        /// Rebuilds the whole saved menu from the root's direct children through ToData and writes
        /// it with SaveByJson. This keeps the stored menu in step with every change to the tree's
        /// order or content.
        /// </summary>
        void DragEnd()
        {

            MenuGroup rootItem = RigthMenu[0];

            IconSource jsonMenu = new IconSource();
            jsonMenu.SetName(rootItem.Name);
            jsonMenu.SetChildren(new List<IconSource>());
            IconSource jsonRoot = jsonMenu;

            foreach (MenuGroup item in rootItem.Children)
            {
                jsonRoot.GetChildren().Add(item.ToData());
            }

            AppPathProvider.SaveByJson(jsonRoot, null);
        }

        #endregion
    }
}

namespace CyneBex.ViewModel
{
    public class OwnerDropHandler : DropHandlerBase
    {
        /// <summary>
        /// Rejects a drop when the target carries no data, when the dragged and target items have
        /// different Leave values, or when Shift is held during the drag. Everything else is left
        /// to the base handler.
        /// </summary>
        bool AllowDropFind(IDragItem args)
        {
            if (args.GetDropItemData() == null)
            {
                return false;
            }
            MenuGroup menu2 = args.GetDropItemData() as MenuGroup;
            MenuGroup menu1 = args.Data as MenuGroup;

            if (menu2.Leave != menu1.Leave)
            {
                return false;
            }

            if (args.GetDraggedKey().HasFlag(DragKeyStates.ShiftKey))
            {
                return false;
            }
            return true;
        }
        public override void DragOver(IDragItem args)
        {
            base.DragOver(args);
        }

        public override void Drop(IDragItem args)
        {

            if (AllowDropFind(args) is false)
            {
                return;
            }

            base.Drop(args);
        }
    }
}
