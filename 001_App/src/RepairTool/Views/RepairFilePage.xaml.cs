/*
 * A WPF window that, once loaded, fills a list box with the subkey names found under a
 * current-user registry path and shows or hides the Win11 tab according to
 * Win11ThumbnailViewHelper. Its buttons check a text box for input, then pass the entries to
 * ContextMenuRegistrar to remove paths, remove a selected list entry, or write registry command
 * values for the overlay and clean options. A bool field shared by OnLoaded and the checkbox
 * handler marks checkbox changes made by code, so the handler skips them.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using CyneBex.Common;
using CyneBex.Shell;
using App.Text;
using Dialogs2;
using Localization2;
using ModelSync;
using RepairTool.Controls;
using ShellIntegration;

namespace RepairTool.Views
{
    /// <summary>
    /// RepairFilePage.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow2 : Window
    {
        /// <summary>
        /// Set while code assigns win11CheckBox.IsChecked, so win11CheckBox_Checked can tell those
        /// assignments from user clicks.
        /// </summary>
        bool updateFromCheckBox;

        public MainWindow2()
        {
            InitializeComponent();
            // Registry reads and tab setup run once the window has loaded rather than in the
            // constructor.
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            LoadNamespace();
            if (Win11ThumbnailViewHelper.CheckSupportGodMode())
            {
                // Raising the flag first makes the checkbox handler ignore this assignment instead
                // of writing the state back.
                updateFromCheckBox = true;
                win11CheckBox.IsChecked = Win11ThumbnailViewHelper.CheckGodModeState();
                updateFromCheckBox = false;
            }
            else
            {
                win11TabIten.Visibility = Visibility.Collapsed;
            }
        }

        private void LoadNamespace()
        {
            string p = "CyneBex\\Explorer\\NameSpace";
            string[] namespaces;
            RegistryKey baseKey = RegistryHelper.OpenBaseKey(RegistryRoot.CurrentUser);
            // Opened read-only with just enumerate and query rights, which is all GetSubKeyNames
            // needs.
            using (var root = baseKey.OpenSubKey(p, RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.EnumerateSubKeys | System.Security.AccessControl.RegistryRights.QueryValues))
            {
                // If the subkey is missing, OpenSubKey returns null and the list is empty.
                namespaces = root?.GetSubKeyNames() ?? new string[0];
            }
            // The using block disposes only the subkey, so the base key is closed separately.
            baseKey.Close();
            // BtnRemoveRemark_Click reads the selected name back through ToString.
            remarkListBox.ItemsSource = namespaces;
        }

        private async void BtnRepairFile_Click(object sender, RoutedEventArgs e)
        {
            string IconName = txtIconName.Text;
            if (string.IsNullOrEmpty(IconName))
            {
                MessageBoxHelper.ShowWarning(StringExtensions.ResolveText(UiStrings.fileFormat) + StringExtensions.ResolveText(UiStrings.cannotEmpty));
                return;
            }
            // Empty entries are dropped but spaces are kept, so "a;;b;" gives "a" and "b", while
            // "a; b" gives "a" and " b".
            var iconNames = IconName.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            var success = await ContextMenuRegistrar.RemovePathsAsync(iconNames);
            if (success)
            {
                // The restart runs before the success message is shown.
                AppRestarter.Restart();
                MessageBoxHelper.ShowInfo(StringExtensions.JoinResolved(new string[] { UiStrings.repairTip, UiStrings.sucessful }));
            }
        }

        private async void BtnRemoveRemark_Click(object sender, RoutedEventArgs e)
        {
            string selectedItem = remarkListBox.SelectedItem?.ToString();
            if (string.IsNullOrEmpty(selectedItem))
            {
                MessageBoxHelper.ShowWarning(StringExtensions.ResolveText(UiStrings.pleaseSelectDeleteItem));
                return;
            }
            var success = await ContextMenuRegistrar.RegisterNameAsync(selectedItem);
            if (success)
            {
                // Reloading after a successful call refreshes the list from the registry.
                LoadNamespace();
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void BtnOverlayOn_Click(object sender, RoutedEventArgs e)
        {
            ApplyThumbnailOverlay(true);
        }

        private void BtnOverlayOff_Click(object sender, RoutedEventArgs e)
        {
            ApplyThumbnailOverlay(false);
        }

        private async void ApplyThumbnailOverlay(bool turnOn)
        {
            string iconName = txtThumbnailIconName.Text;
            if (string.IsNullOrEmpty(iconName))
            {
                MessageBoxHelper.ShowWarning(StringExtensions.ResolveText(UiStrings.fileFormat) + StringExtensions.ResolveText(UiStrings.cannotEmpty));
                return;
            }
            // The prefix is joined with no separator, so ",-3" becomes
            // "%SystemRoot%\System32\shell32.dll,-3", while text that already starts with the path
            // is left unchanged.
            if (!iconName.StartsWith(@"%SystemRoot%\System32\shell32.dll"))
            {
                iconName = @"%SystemRoot%\System32\shell32.dll" + iconName;
            }
            string shellMoveValue = @",-51070";
            if (!turnOn)
            {
                shellMoveValue = @",-51080";
            }
            var rs = await ContextMenuRegistrar.RegisterCommandAsync(shellMoveValue, iconName);
            if (rs)
            {
                // Turning on only broadcasts an update; turning off writes a second value instead.
                if (turnOn)
                {
                    ExplorerChangeNotify.explorer.BroadcastUpdate();
                }
                else
                {
                    // Pauses the calling thread for 100 ms before the second write, which stores
                    // the same name and icon pair that BtnSystemClean_Click writes when its
                    // checkbox is unchecked.
                    System.Threading.Thread.Sleep(100);
                    rs = await ContextMenuRegistrar.RegisterCommandAsync(@",-51081", @"%SystemRoot%\System32\shell32.dll,-152");
                }
            }
        }

        private async void BtnSystemClean_Click(object sender, RoutedEventArgs e)
        {
            // Checked stores an empty icon path, and unchecked stores the shell32 icon.
            string iconPath = chbSystemClean.IsChecked.Value ? "" : @"%SystemRoot%\System32\shell32.dll,-152";
            await ContextMenuRegistrar.RegisterCommandAsync(@",-51081", iconPath);
        }

        private async void win11CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (updateFromCheckBox)
            {
                // Clearing the flag here means a single code-made change is skipped.
                updateFromCheckBox = false;
                return;
            }

            updateFromCheckBox = true;
            // Reads the new value from the sender, which is cast to FileIconControl.
            bool godModeCheck = (sender as FileIconControl).IsChecked.Value;
            if (Win11ThumbnailViewHelper.TrySetGodModeState(godModeCheck))
            { 
                // Re-reads the actual state after a successful set, and the raised flag keeps this
                // assignment from re-entering the handler.
                win11CheckBox.IsChecked = Win11ThumbnailViewHelper.CheckGodModeState();
            }
            updateFromCheckBox = false;
            if (godModeCheck)
            {
                // Runs only when the box was checked, whether or not the set succeeded.
                ModelSyncHelper.ConfirmAndReset(false, null);
            }
        }
    }
}
