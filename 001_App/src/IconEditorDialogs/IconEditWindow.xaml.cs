/*
 * Lets the user pick a style for the selected paths, either as a colour on the first tab or as an
 * icon file (with an optional icon index) on the second tab, and then applies it. BrowseForIcon
 * stores the chosen file in iconFilePath and loads it into multiIconControl. Activating an icon
 * index there, or pressing OK, runs SubmitStyle. SubmitStyle creates menuGroup on first use and
 * lets CheckSubmit validate and fill it. It then applies the result through ContextMenuRegistrar
 * and closes with DialogResult true only when that call succeeds. styleName is shared state, set
 * by the colour handler, the index callback and CheckSubmit, and it ends up as the group name.
 */
using System;
using System.Windows;
using CyneBex.Common.Models;
using ShellIntegration;
using App.Text;
using Dialogs2;
using FileDialogs;
using GroupItems;
using System.Windows.Controls;
using ColorNames;
using VisualEffects;
using ColorStringHelpers;
using System.IO;
using Localization2;
using ImageModels;

namespace IconEditorDialogs
{
    /// <summary>
    /// IconEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class IconEditWindow : Window
    {
        /// <summary>
        /// Turns the picked colour into a name, which the colour-change handler stores in
        /// styleName.
        /// </summary>
        private NearestColorFinder colorNameFinder = new NearestColorFinder();
        /// <summary>
        /// Set from the constructor argument; a Custom value makes OnLoaded open the icon-file tab.
        /// </summary>
        private IconType iconType;
        private string styleName;
        /// <summary>
        /// Created lazily by SubmitStyle and kept between submits, so fields set by an earlier
        /// attempt stay on it.
        /// </summary>
        private MenuGroup menuGroup;
        private string iconFilePath;

        public IconEditWindow(IconType type = IconType.Folder)
        {
            InitializeComponent();
            this.Loaded += OnLoaded;
            this.iconType = type;
            multiIconControl.ItemActivated = OnIconIndexSelected;
            // Starts with no colour, so CheckSubmit rejects the colour tab until the user picks
            // one.
            selectColorControl.SelectedColor = null;
            selectColorControl.SelectedColorChanged += SelectedColorChangedEvent;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            string title = StringExtensions.ResolveText(UiStrings.styleChose);
            this.Title = title;
            if (this.iconType == IconType.Custom)
            {
                tabControl.SelectedIndex = 1;
            }
        }

        private void SelectedColorChangedEvent(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> e)
        {
            this.styleName = colorNameFinder.GetColorName(ColorConverter2.ToDrawingColor(e.NewValue.Value));
        }
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 通过回调函数设置风格名称，图标名字
        /// </summary>
        public void OnIconIndexSelected(int a) {
            // For C:\icons\a.dll with index 3, styleName becomes "a.dll" and the text box shows
            // "C:\icons\a.dll,3".
            this.styleName = Path.GetFileName(this.iconFilePath);
            this.txtIconName.Text = this.iconFilePath + "," + a.ToString();
            SubmitStyle();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            SubmitStyle();
        }

        /// <summary>
        /// 校验提交的数据
        /// </summary>
        /// <returns></returns>
        private bool CheckSubmit()
        {
            bool submit = false;
            // Tab 0 is colour mode and fills IconColor; any other tab is icon-file mode and fills
            // IconPath.
            if (tabControl.SelectedIndex == 0)
            {
                if (!selectColorControl.SelectedColor.HasValue)
                {
                    MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.messSelectColor));
                    return submit;
                }
                var styleColor = selectColorControl.SelectedColor.Value;

                menuGroup.IconColor = ColorConverter2.ToHexString(styleColor);
                // SubmitStyle replaces this name with styleName after the check passes.
                menuGroup.Name = ColorNameResolver.GetName(styleColor);
            }
            else
            {
                var bSelectError = false;
                var styleNameTmp = this.iconFilePath;

                if (multiIconControl.GetPreviewMode() == ExtraFlags.Icon)
                {
                    // A return of -1 means no icon index is selected, which counts as an error.
                    var iconIndex = multiIconControl.OpenSelected();
                    if (iconIndex == -1)
                    {
                        bSelectError = true;
                    }
                    else
                    {
                        // Appends the index in "path,index" form, for example "a.dll,2".
                        styleNameTmp = styleNameTmp + "," + iconIndex.ToString();
                    }
                }

                if(string.IsNullOrEmpty(styleNameTmp))
                    bSelectError = true;

                if (bSelectError)
                {
                    MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.messSelectIcon));
                    return submit;
                }

                menuGroup.IconPath = styleNameTmp;
                this.styleName = Path.GetFileName(this.iconFilePath);
            }

            return true;
        }

        private async void SubmitStyle()
        {
            if(menuGroup == null)
            {
                menuGroup = new MenuGroup();
            }

            if (!CheckSubmit()) return;
            // Overrides any name set by CheckSubmit with the name kept from the colour or file
            // choice.
            menuGroup.Name = this.styleName;
            //多icon，编辑复杂模式
            if (menuGroup.IconType == IconType.Custom 
                && multiIconControl.GetPreviewMode() == ExtraFlags.Icon
                && EffectState.GetEffectSettings().GetLaunchMode() == LaunchMode.Complicated)
            {
                // Writes the current icon to a cache file and points IconPath at that file instead
                // of the source file.
                menuGroup.IconPath = CreateIconFile();
            }

            var tupleList = EffectState.GetEffectSettings().GetSelectedPaths();
            // Uses IconColor only when IconPath is null, as on a new group filled from the colour
            // tab.
            if (await ContextMenuRegistrar.ApplyStyleAsync(tupleList, menuGroup.IconPath ?? menuGroup.IconColor, menuGroup.Name))
            {
                this.DialogResult = true;
                Close();
            }
        }

        private void Button_BroworseClick(object sender, RoutedEventArgs e)
        {
            BrowseForIcon();
        }

        public String CreateIconFile() {
            // The cache file name is built from the current IconPath, so it must run after
            // CheckSubmit has set that path.
            String fileName = FileNameHasher.BuildFileName(this.menuGroup.IconPath, System.Drawing.Color.Red, LaunchMode.Complicated, false);

            string complexIconPath = System.IO.Path.Combine(AppPaths.IconCacheFolder, fileName);

            var icon = multiIconControl.GetCurrentIcon();
            // FileMode.Create overwrites an existing cache file of the same name.
            using (System.IO.FileStream fs = new System.IO.FileStream(complexIconPath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
            {
                icon.Save(fs);
            }

            return complexIconPath;
        }

        /// <summary>
        /// Returns the previous iconFilePath when the dialog yields no file.
        /// </summary>
        public String BrowseForIcon() {
            var photoFilePath = FileDialogHelper.PickFileFilterOne();
            if (!string.IsNullOrEmpty(photoFilePath))
            {
                this.iconFilePath = photoFilePath;
                this.txtIconName.Text = this.iconFilePath;
                this.txtIconName.Focus();
                // Moves the caret and scroll position to the end of the text so that the file name
                // part of a long path stays visible.
                this.txtIconName.SelectionStart = txtIconName.Text.Length;
                this.txtIconName.ScrollToHorizontalOffset(32767);
                ShowIconFile(this.iconFilePath);
            }
            return this.iconFilePath;
        }

        private void ShowIconFile(string path, int iposition = -1)
        {
            // A position of -1 is passed through to NavigateTo when no icon index is given.
            multiIconControl.NavigateTo(path, iposition);
        }
    }
}
