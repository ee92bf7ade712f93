/*
 * View model behind a style picker dialog: it builds a list of style groups from a freshly created
 * root menu, may put a group of up to eight combined styles in front, and keeps only the groups
 * that match the current launch mode. Commands bound by the view send single clicks to selection
 * and double clicks to applying or editing a style. Toolbar buttons add a style, toggle edit mode
 * or open the icon editor. One edit-state field is copied onto every child item and decides
 * whether the combined group is shown and whether dropping is allowed. The two static fields link
 * LoadStyles to SaveStyles: LoadStyles must run first, and removals made through Data reach the
 * saved tree because Data holds the same group objects as the static root.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CyneBex.Common;
using CyneBex.Common.Models;
using CyneBex.IconEditor;
using AppContext = AppSettingsContext.AppContext;
using Authorization;
using WindowManagement;
using LaunchModes;
using DialogViewModels;
using Dialogs2;
using GroupItems;
using IconEditorDialogs;
using MenuEditor2;
using ResourceHelper;
using ShellIntegration;
using VisualEffects;

namespace App.Styles.Dialogs
{
    /// <summary>
    /// 工具App风格集合视图模型类
    /// </summary>
    public class StyleSelectWindow : DialogViewModel
    {
        /// <summary>
        /// Group that holds the combined styles. It is static, so every instance shares it, and
        /// each LoadStyles call resets it; null means no combined group is offered.
        /// </summary>
        private static MenuGroup combinedItems;

        /// <summary>
        /// Current edit state. ControlVisibilityIcon copies it onto each child's Statue, and
        /// ItemDoubleClick reads it.
        /// </summary>
        private EditMode editStyle;

        private ObservableCollection<MenuGroup> data;

        private bool allowDrop;

        private string operyImagePath;

        private string operyImageOverPath;

        private string editStyleName;

        /// <summary>
        /// Root set by the last LoadStyles call. SaveStyles serializes its children, so a save
        /// needs a prior load.
        /// </summary>
        private static MenuGroup staticCombinedStyle;

        public StyleSelectWindow()
        {
            OperyImagePath = "pack://application:,,,/CyneBex;component/Resources/TaskbarMore.png";
            OperyImageOverPath = "pack://application:,,,/CyneBex;component/Resources/TaskbarMore.png";
            EditStyleName = ThemeLoader.FindResource("编辑");
            // Commands are created in the constructor so they exist before the view binds to them.
            SetStyleCommands();

            OwnerDragHandler = new OwnerDragHandler(this);
        }

        public void LoadStyles()
        {
            // The root is also kept in the static field, so removals through Data and the static
            // save act on one tree.
            var combinedStyle = staticCombinedStyle = MenuEditorViewModel.CreateRootMenu();
            var defaultItems = combinedStyle.Children;
            combinedItems = null;
            // The single & still calls CanUseVipEffect when the account check is false; the
            // combined group is added only when both are true.
            if (AppContext.GetDefault().GetAccount().IsVip() & CanUseVipEffect())
            {
                combinedItems = new MenuGroup() { Children = new ObservableCollection<MenuGroup>(), GroupStyleType = FlagSet.All, Name = "组合风格" };
                defaultItems.Insert(0, combinedItems);
                // At most eight combined styles are taken. Each becomes a child with only a name
                // and a color, and no IconPath is set here.
                foreach (var item in JsonHelper.GetCombinedStyles().Take(8))
                {
                    var obs = combinedItems.Children;
                    MenuGroup obj = new MenuGroup();
                    obj.SetParent(combinedItems);
                    obj.Name = item.GetName();
                    obj.IconColor = item.GetColorStyle();
                    obs.Add(obj);
                }
            }
            var launchMode = EffectState.GetEffectSettings().GetLaunchMode();
            var styleType = AppPathProvider.ToGroupType(launchMode);
            // The new collection holds references to the same group objects, so edits to their
            // Children also show under staticCombinedStyle.
            var datas = new ObservableCollection<MenuGroup>(defaultItems.Where(x => x.GroupStyleType.HasFlag(styleType)));
            Data = datas;
        }

        void SetStyleCommands()
        {
            ItemClickCommand = new RelayCommand<MenuGroup>(ItemClick);
            ItemOperyClick = new RelayCommand<MenuGroup>(OpenOperClick);
            ItemDoubleClickCommand = new RelayCommand<MenuGroup>(ItemDoubleClick);
            AddStyleCommand = new RelayCommand<object>(OnAddStyle);
            UpdateStyleCommand = new RelayCommand<object>(OnToggleEditMode);
            MoreStyleCommand = new RelayCommand<object>(OnConfirmDialog);
        }

        public static bool CanUseVipEffect()
        {
            // VIP effects need exactly one target path, plus agreement from both the global
            // VipEffect flag and the per-path check.
            var list = EffectState.GetEffectSettings().GetTargetPaths().ToList();
            if (list == null || list.Count != 1)
            {
                return false;
            }
            return EffectState.VipEffect & BitmapLoader.VipEffect(list[0], EffectState.GetEffectSettings().GetLaunchMode());
        }

        public ICommand MoreStyleCommand { get; set; }

        public ICommand AddStyleCommand { get; set; }

        public ICommand UpdateStyleCommand { get; set; }

        public string EditStyleName
        {
            get { return editStyleName; }
            set
            {
                editStyleName = value;
                OnPropertyChanged(() => EditStyleName);
            }
        }

        void ControlVisibilityIcon()
        {
            var temp = Data;
            if (combinedItems != null)
            {
                // Entering 编辑中 removes the combined group from Data. Going back to 未编辑 puts it
                // back at index 0, where GetDatas looks for it. 编辑完成 leaves Data unchanged.
                switch (editStyle)
                {
                    case EditMode.编辑完成:
                        break;
                    case EditMode.未编辑:
                        temp.Insert(0, combinedItems);
                        break;
                    case EditMode.编辑中:
                        temp.Remove(combinedItems);
                        break;
                    default:
                        break;
                }
            }
            // Every child of every shown group takes the current state, and that state is what
            // makes a double click edit instead of apply.
            foreach (var item in temp)
            {
                foreach (var name in item.Children)
                {
                    name.Statue = editStyle;
                }
            }
        }

        /// <summary>
        /// 确定风格
        /// </summary>
        public void ConfirmDialog()
        {
            // The method stops when the login check fails, and the dialog closes only when the
            // icon editor returns true.
            if (!LicenseChecker.RequireLogin(true, true))
            {
                return;
            }
            if (WindowManager.ShowDialog(new IconEditWindow(IconType.Default)) == true)
            {
                Close();
            }
        }

        /// <summary>
        /// 增加样式
        /// </summary>
        public void AddStyle()
        {
            // The first group left after the combined group is dropped becomes the default target
            // for the new item.
            var temp = GetDatas();
            var defult = temp[0];
            MenuGroup item = new MenuGroup();
            item.Statue = editStyle;
            var view = CreateToolWindow(ReadOptions.Add);
            view.SetTargetGroups(temp, defult, item);
            WindowManager.ShowDialog(view);
        }

        public void EditStyle(MenuGroup item)
        {
            var temp = GetDatas();
            // The edited item's own parent is passed as its target group.
            var defult = item.GetParent();
            var view = CreateToolWindow(ReadOptions.Edit);
            view.SetTargetGroups(temp, defult, item);
            WindowManager.ShowDialog(view);
        }

        public void ToggleEditMode()
        {
            // Only 编辑中 leads back to 未编辑; any other state moves to 编辑中. The button label follows
            // through the 编辑 or 完成 resource, and drop is enabled only while editing.
            if (editStyle == EditMode.编辑中)
            {
                editStyle = EditMode.未编辑;
                EditStyleName = ThemeLoader.FindResource("编辑");
            }
            else
            {
                editStyle = EditMode.编辑中;
                EditStyleName = ThemeLoader.FindResource("完成");
            }
            AllowDrop = (editStyle == EditMode.编辑中);
            ControlVisibilityIcon();
        }

        private ObservableCollection<MenuGroup> GetDatas()
        {
            var temp = Data;
            // Returns Data without the combined group when that group sits at index 0. For
            // example, [combined, A, B] gives a new list [A, B], while [A, B] comes back as the
            // same instance.
            if (temp[0] == combinedItems)
            {
                var newData = new ObservableCollection<MenuGroup>();
                for (int i = 1; i < temp.Count; i++)
                {
                    newData.Add(temp[i]);
                }
                temp = newData;
            }
            return temp;
        }

        IconEditorWindow CreateToolWindow(ReadOptions type)
        {
            return new IconEditorWindow(type, IconType.Default) { WindowStartupLocation = WindowStartupLocation.CenterOwner };
        }

        public async void ValidateItemAsync(MenuGroup model)
        {
            // The global VipEffect flag takes the chosen item's value before the style is applied.
            EffectState.VipEffect = model.VipEffect;
            // IconPath is preferred, and IconColor is used when the path is null, as for the
            // combined children built in LoadStyles.
            var img = model.IconPath ?? model.IconColor;
            // The dialog closes only when applying the style reports success.
            if (await ContextMenuRegistrar.ApplyStyleAsync(EffectState.GetEffectSettings().GetTargetPaths(), img, model.Name))
            {
                Close();
            }
        }

        private void OpenOperClick(MenuGroup item)
        {
            // The styles are saved only when the item was found and removed.
            if (RemoveItemFromGroups(item))
            {
                SaveStyles();
            }
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="data"></param>
        private void ItemClick(MenuGroup data)
        {
            if (data == null)
                return;
            // Both the item and its parent group are marked as selected.
            data.IsSelected = true;
            data.GetParent().IsSelected = true;
        }

        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="data"></param>
        private void ItemDoubleClick(MenuGroup data)
        {
            if (data == null)
                return;
            var m = data;
            // This check runs before the edit check, so VIP items are refused while editing and
            // are never opened in the editor.
            if (m.VipEffect && editStyle == EditMode.编辑中)
            {
                MessageBoxHelper.ShowHint(ThemeLoader.FindResource("您没有该风格的使用权限！"));
                return;
            }
            // Statue here is the value ControlVisibilityIcon copied onto the item.
            if (m.Statue == EditMode.编辑中)
            {
                EditStyle(m);
                return;
            }
            ValidateItemAsync(m);
        }

        public ICommand ItemClickCommand { get; set; }

        public ICommand ItemDoubleClickCommand { get; set; }

        public ICommand ItemOperyClick { get; set; }

        public void Close()
        {
            // Closing is signalled only through the Closed property and its change notification.
            Closed = true;
            OnPropertyChanged(() => Closed);
        }

        public virtual bool RemoveItemFromGroups(MenuGroup model)
        {
            bool removed = false;
            // Only the top-level groups of Data are searched. The item is removed from the first
            // group whose Children contain it, and the method returns false when none do.
            foreach (var item in Data)
            {
                if (item.Children.Contains(model))
                {
                    item.Children.Remove(model);
                    removed = true;
                    break;
                }
            }
            return removed;
        }

        public string ListBoxItemMouseOverBackgroud { get; set; }

        public string ListBoxItemBorder { get; set; }

        public string OperyImagePath
        {
            get { return operyImagePath; }
            set
            {
                operyImagePath = value;
                OnPropertyChanged(() => OperyImagePath);
            }
        }

        public string OperyImageOverPath
        {
            get { return operyImageOverPath; }
            set
            {
                operyImageOverPath = value;
                OnPropertyChanged(() => OperyImageOverPath);
            }
        }

        public ObservableCollection<MenuGroup> Data
        {
            get { return data; }
            set
            {
                data = value;
                OnPropertyChanged(() => Data);
            }
        }

        public OwnerDragHandler OwnerDragHandler { get; private set; }

        public bool AllowDrop
        {
            get { return allowDrop; }
            set
            {
                allowDrop = value;
                OnPropertyChanged(() => AllowDrop);
            }
        }

        public static void SaveStyles()
        {
            // Builds a new IconSource tree from the static root's children, leaving out the
            // combined group, and writes it through WriteCombineConfig.
            var newStyle = new IconSource();
            newStyle.SetName(staticCombinedStyle.Name);
            newStyle.SetChildren(new List<IconSource>());
            var combinedStyle = newStyle;

            foreach (var item in staticCombinedStyle.Children)
            {
                if (item != combinedItems)
                {
                    combinedStyle.GetChildren().Add(item.ToData());
                }
            }

            AppPathProvider.WriteCombineConfig(combinedStyle, null);
        }

        private void OnAddStyle(object parameter)
        {
            // The command adapters ignore their parameter and call the public methods.
            AddStyle();
        }

        private void OnToggleEditMode(object parameter)
        {
            ToggleEditMode();
        }

        private void OnConfirmDialog(object parameter)
        {
            ConfirmDialog();
        }
    }
}
