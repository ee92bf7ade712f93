/*
 * Lets the user add, edit or choose a menu group's appearance, which is either a color or an icon
 * taken from a file. The caller creates the window with a mode and calls SetTargetGroups before it
 * loads, then reads GetDialogResult and GetCurrentItem after it closes. On load, the mode sets the
 * title, and Edit mode fills the two tabs from the active group's color or icon. Confirming,
 * either with the OK button or by activating an icon in the list, checks the visible tab and
 * writes the color or icon path and the name into the active group. It then adds or moves the
 * group under the chosen parent and, for index-based icons in local mode, saves the icon to a
 * file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Drawing;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Collections.ObjectModel;

using CyneBex.Common.Models;
using Dialogs2;
using ImageModels;
using ColorStringHelpers;
using App.Misc;
using App.Styles.Dialogs;
using App.Text;
using ColorNames;
using GroupItems;
using FileDialogs;
using FilePreview;
using Localization2;
using MenuViewModels;
using VisualEffects;

namespace CyneBex.IconEditor
{
    /// <summary>
    /// IconEditorWindow.xaml 的交互逻辑
    /// </summary>
    public partial class IconEditorWindow : Window
    {
        
        /// <summary>
        /// Holds the group collection, the chosen parent (SelectGroup), the group being edited
        /// (active group) and the name shown to the user; it is also the window's DataContext.
        /// </summary>
        MenuGroupViewModel viewModel;
        NearestColorFinder colorHelper=new NearestColorFinder();
        /// <summary>
        /// Dialog mode: Choose skips naming and tree changes, Add attaches a new group, and Edit
        /// may move an existing one.
        /// </summary>
        ReadOptions operateType ;

        /// <summary>
        /// Stays null unless OkWindow completes, so cancelling leaves it null.
        /// </summary>
        bool? dialogResult;
        IconType iconType;
        /// <summary>
        /// Source file for the icon list, set by browsing or by Edit mode; icon indexes are
        /// appended to it as ",index".
        /// </summary>
        string iconFile;

        public bool? GetDialogResult()
        {
            return dialogResult;
        }

        public void SetDialogResult(bool? value)
        {
            dialogResult = value;
        }

        /// <summary>
        /// Activating an icon in the list confirms the dialog directly, and the color starts
        /// cleared so ColorHasSelect refuses until the user picks one.
        /// </summary>
        public IconEditorWindow(ReadOptions editType,IconType iconType = IconType.Color)
        {
            InitializeComponent();
            Loaded += EditColorWindow_Loaded;
            operateType = editType;
            this.iconType = iconType;

            multiIconControl.ItemActivated= OnIconIndexChanged;
            selectColorControl.SelectedColor = null;
            selectColorControl.SelectedColorChanged += SelectColorControl_SelectedColorChanged;
            viewModel = new MenuGroupViewModel();
            this.DataContext = viewModel;
        }
        /// <summary>
        /// 初始化窗口基本信息
        /// </summary>
        private void EditColorWindow_Loaded(object sender, RoutedEventArgs e)
        {
            string titleStr = "";
            switch (operateType)
            {
                case ReadOptions.None:
                    break;
                case ReadOptions.Add:
                    titleStr = StringExtensions.ResolveText(UiStrings.styleAdd);
                    break;
                // Edit mode reads the active group's icon type, path, color and name here, so
                // SetTargetGroups must already have set it.
                case ReadOptions.Edit:
                    titleStr = StringExtensions.ResolveText(UiStrings.styleEdit);
                    if (viewModel.GetActiveGroup().IconType == IconType.Icon)
                    {
                        this.iconType = IconType.Icon;
                        txtIconName.Text = viewModel.GetActiveGroup().IconPath;
                        // When the stored path does not parse into a file and index, the icon list
                        // stays empty and only the text box shows the path.
                        IconLocation? isShell = BitmapLoader.IsShellType(viewModel.GetActiveGroup().IconPath);
                      
                        if (isShell!=null)
                        {
                            iconFile = isShell.Value.FilePath;
                            InitIconGroup(iconFile, isShell.Value.Index);
                        }
                    }
                    else
                    {
                        selectColorControl.SelectedColor = viewModel.GetActiveGroup().IconColor.ToMediaColor();
                    }
                    viewModel.ColorName = viewModel.GetActiveGroup().Name;
                    break;
                case ReadOptions.Choose:
                    titleStr = StringExtensions.ResolveText(UiStrings.styleChose);
                    pnlIconInfo.Visibility = pnlColorInfo.Visibility = Visibility.Collapsed;
                    break;
                default:
                    break;
            }
            this.Title = titleStr;

            // Tab 1 is the icon tab and tab 0 the color tab, matching the check in ColorHasSelect.
            if (this.iconType == IconType.Icon)
                tabControl.SelectedIndex = 1;
        }
        /// <summary>
        /// selectGroup is the parent the item goes under, and selectedItem is the group to edit; it
        /// is null when adding, and OkWindow then creates a blank group.
        /// </summary>
        public void SetTargetGroups(ObservableCollection<MenuGroup> menus, MenuGroup selectGroup, MenuGroup selectedItem=null)
        {
            viewModel.MenusGroup = menus;
            viewModel.SelectGroup = selectGroup;
            viewModel.SetActiveGroup(selectedItem);
        }


        /// <summary>
        /// 颜色修改后，获取颜色名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectColorControl_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> e)
        {
            // Every color change overwrites the name with the nearest named color, replacing any
            // name set earlier.
            viewModel.ColorName = colorHelper.GetColorName(e.NewValue.Value.ToDrawColor());
        }

        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelWindow(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 窗口事件触发操作
        /// </summary>
        public void OnIconIndexChanged(int iconIndex)
        {
            // Shows "file,index" and confirms at once, so a single activation closes the dialog
            // when validation passes.
            txtIconName.Text = iconFile + "," + iconIndex;
            OkWindow();
        }

        private void OkWindow(object sender, RoutedEventArgs e)
        {
            OkWindow();
        }

        private bool ColorHasSelect()
        {
            var state = false;
            // Only the visible tab is read; the color tab stores hex into IconColor, the icon tab
            // stores IconPath, and the other field keeps its old value.
            if (tabControl.SelectedIndex == 0)
            {
                if (!selectColorControl.SelectedColor.HasValue)
                {
                    MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.messSelectColor));
                    return state;
                }
                var color = selectColorControl.SelectedColor.Value;
                viewModel.GetActiveGroup().IconColor = color.ColorToHex();
            }
            else
            {
                var hasSelect = false;
                string iconPath = iconFile;
                // In ByIndex mode the selected index is appended, so a file with index 3 becomes
                // "file,3"; -1 means no selection and fails. Other modes keep the bare file path.
                if (multiIconControl.GetPreviewMode() == ExtraFlags.ByIndex)
                {
                    var index = multiIconControl.OpenSelected();
                    if (index == -1)
                    {
                        hasSelect = true;
                    }
                    else
                    {
                        iconPath += "," + index;
                    }
                }
                // No browsed or preloaded file also fails the check.
                if (string.IsNullOrEmpty(iconPath))
                {
                    hasSelect = true;
                }
                if (hasSelect)
                {
                    MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.messSelectIcon));
                    return state;
                }
                viewModel.GetActiveGroup().IconPath = iconPath;
            }
            return true;
        }

        /// <summary>
        /// 返回结果
        /// </summary>
        public MenuGroup GetCurrentItem()
        {
            return viewModel.GetActiveGroup();
        }
        private void OkWindow()
        {
            // When adding there is no group yet, so a blank one is made active before validation
            // writes into it.
            if (viewModel.GetActiveGroup() == null)
            {
                viewModel.SetActiveGroup(new MenuGroup());
            }
            if (!ColorHasSelect())
                return;
            var info = viewModel.GetActiveGroup();

            // Choose mode only returns the picked appearance; the other modes need a parent and a
            // name and change the tree.
            var handChange =  operateType != ReadOptions.Choose;

           
            if (handChange)
            {
                if (viewModel.SelectGroup==null)
                {
                    MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.messSelectGroup));
                    return;
                }
                if (string.IsNullOrEmpty(viewModel.ColorName))
                {
                    MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.messNameCannotEmpty));
                    return;
                }
                info.Name = viewModel.ColorName;

                if (operateType == ReadOptions.Edit)
                {
                    // Moves the group only when a different parent was picked: remove it from the
                    // old parent's Children, repoint its parent, then append it.
                    if (info.GetParent() != viewModel.SelectGroup)
                    {
                        info.GetParent().Children.Remove(info);
                        info.SetParent(viewModel.SelectGroup);
                        viewModel.SelectGroup.Children.Add(info);
                    }
                }
                else if (operateType == ReadOptions.Add)
                {
                    info.SetParent(viewModel.SelectGroup);
                    viewModel.SelectGroup.Children.Add(info);
                }
            }
            // For index-based icons in local mode, the icon is written to a file and IconPath
            // becomes that file's path; otherwise the "file,index" path is kept.
            var isLocalClient = EffectState.GetEffectSettings().GetVerificationType()==LaunchMode.Local;
            if (info.IconType== IconType.Icon)
            {
                if (multiIconControl.GetPreviewMode() == ExtraFlags.ByIndex)
                {
                    if (isLocalClient)
                    {
                        info.IconPath = SaveIconFile();
                    }
                }
            }
           

            if (handChange)
            {
                // Styles are saved only in the modes that may have changed the tree.
                StyleSelectWindow.SaveStyles();
                info.ImageBingding = true;
            }
            // Sets the result before closing so GetDialogResult reports true afterwards.
            SetDialogResult(true);
            Close();
        }
        /// <summary>
        /// 返回使用默認圖標保存的圖標文件路徑
        /// </summary>
        public string SaveIconFile()
        {
            // The name is built from the current IconPath, which is still "file,index" here;
            // FileMode.Create replaces any existing file of that name.
            var name = FileNameHasher.GetIconName(GetCurrentItem().IconPath, System.Drawing.Color.Red, LaunchMode.Local,false);
            var filepath = System.IO.Path.Combine(AppPaths.IconSaveFolder, name);
            var icon = multiIconControl.GetCurrentIcon();
            using (FileStream fs = new FileStream(filepath, FileMode.Create, FileAccess.ReadWrite))
            {
                icon.Save(fs);
            }
            return filepath;
        }
        /// <summary>
        /// 选择图标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBroworse_Click(object sender, RoutedEventArgs e)
        {
           BrowseIconFile();
        }

        public string BrowseIconFile()
        {
            // On cancel or an empty path nothing changes and the previous iconFile is returned.
            var path = FileDialogHelper.PickFileFilterOne();
            if (!string.IsNullOrEmpty(path))
            {
                iconFile = path;
                txtIconName.Text = iconFile;
                txtIconName.Focus();
                // Puts the caret after the last character and scrolls right so the end of a long
                // path stays in view.
                txtIconName.SelectionStart = txtIconName.Text.Length;
                txtIconName.ScrollToHorizontalOffset(32767d);
                InitIconGroup(iconFile);
            }
            return iconFile;
        }

        /// <summary>
        /// Browsing passes no index (-1); Edit mode passes the index parsed from the stored path.
        /// </summary>
        private void InitIconGroup(string filePath,int index=-1)
        {
            multiIconControl.NavigateTo(filePath, index);
        }
    }
}
