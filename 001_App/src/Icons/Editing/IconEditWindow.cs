/*
 * Dialog for creating or editing an icon entry from a name, an enabled flag and an image picked
 * through a file dialog into multiIconControl. Confirm, reached from OK or from activating an item
 * in the control, validates the inputs, builds a fresh IconItem and, when a new image was chosen,
 * records its path. In Normal preview mode the image is first written to a cache file, and that
 * file's path is recorded instead.
 */
namespace Icons.Editing
{
    /// <summary>
    /// Interaction logic for IconEditWindow.xaml
    /// </summary>
    public partial class IconEditWindow 
    {
        private IconModels.IconItem? currentIcon;
        private string? selectedIconPath;
        public IconModels.IconItem? GetCurrentIcon() => currentIcon;
        private void SetCurrentIcon(IconModels.IconItem icon) => currentIcon = icon;
        public IconEditWindow()
        {
            InitializeComponent();
        }

        public IconEditWindow(OverlayIconItems.IconItem? icon, bool isEnabled)
        {
            InitializeComponent();
            multiIconControl.ItemActivated += MultiIconControl_ItemActivated;
            // With a null icon the fields keep their XAML defaults and isEnabled is ignored.
            if (icon is not null)
            {
                chbIsEnable.IsChecked = isEnabled;
                txtIconName.Text = icon.tuhNuAxaNun();
                multiIconControl.SetPreviewImage(icon.Image);
            }
        }
        private void BtnBrowse_Click(object? sender, System.Windows.RoutedEventArgs e) => BrowseIcon();
        /// <summary>
        /// Returns true only when a non-empty path was picked; the path box is then focused and
        /// scrolled to its end so the file name shows, and the control loads the file with index
        /// -1.
        /// </summary>
        public bool BrowseIcon()
        {
            string? path = FileDialogs.FileDialogHelper.PickFileFilterOne();
            bool selected = !string.IsNullOrEmpty(path);
            if (selected)
            {
                selectedIconPath = path;
                txtIconPath.Text = selectedIconPath;
                txtIconPath.Focus();
                txtIconPath.SelectionStart = txtIconPath.Text.Length;
                // A large horizontal offset scrolls the box to the end of the path.
                txtIconPath.ScrollToHorizontalOffset(32767);
                multiIconControl.NavigateTo(selectedIconPath, -1);
            }
            return selected;
        }
        private string SaveIconToFile(System.Drawing.Icon icon)
        {
            // The file name is fixed and FileMode.Create overwrites it, so each save replaces the
            // previous cached icon.
            string filePath = System.IO.Path.Combine(AppPaths.CachesPathName, ResourceStrings.StringTable.dlkG5CVw4QA(7024));
            using System.IO.FileStream fileStream = new(filePath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
            icon.Save(fileStream);
            return filePath;
        }
        private void BtnOk_Click(object? sender, System.Windows.RoutedEventArgs e) => Confirm();
        private void Confirm()
        {
            // Later failing checks overwrite errorMessage, so only the last one is shown; for
            // example, an empty name together with an empty preview shows only the select-icon
            // message.
            string? errorMessage = null;
            if (string.IsNullOrEmpty(txtIconName.Text))
            {
                errorMessage = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.iconName) + App.Text.StringExtensions.ResolveText(Localization2.UiStrings.cannotEmpty);
            }
            if (multiIconControl.IsPreviewEmpty()) errorMessage = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.selectIcon);
            bool isIconChanged = false;
            // A non-empty path box counts as a changed icon only when the control also holds a
            // current icon.
            if (!string.IsNullOrEmpty(txtIconPath.Text))
            {
                if (multiIconControl.GetCurrentIcon() is null)
                {
                    errorMessage = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.selectIcon);
                }
                else
                {
                    isIconChanged = true;
                }

            }
            if (!string.IsNullOrEmpty(errorMessage))
            {

                Dialogs2.MessageBoxHelper.ShowWarningMessage(errorMessage);
                return;
            }

            // A new IconItem is built on every confirm, so IconPath stays unassigned when the icon
            // was not changed.
            SetCurrentIcon(new());
            GetCurrentIcon()!.Name = txtIconName.Text;
            GetCurrentIcon()!.IsEnable = chbIsEnable.IsChecked!.Value;
            if (isIconChanged)
            {
                string iconPath = selectedIconPath!;
                System.Drawing.Icon? icon = multiIconControl.GetCurrentIcon();
                // In Normal mode the control's current icon is saved to the cache file, and that
                // path replaces the browsed source path.
                if (multiIconControl.GetPreviewMode() == ImageModels.ExtraFlags.Normal)
                {
                    iconPath = SaveIconToFile(icon!);
                }
                GetCurrentIcon()!.IconPath = iconPath;
            }
            DialogResult = true;
        }

        private void BtnCancel_Click(object? sender, System.Windows.RoutedEventArgs e) => Close();

        /// <summary>
        /// The activated index is ignored; activation simply confirms.
        /// </summary>
        private void MultiIconControl_ItemActivated(int index) => Confirm();
    }
}
