/*
 * Pushes a settings model into shell integration, hotkey registration and theme loading, and also
 * offers an Explorer restart prompt and a notice publish. SyncModelAsync applies every setting
 * unconditionally. CompareModelsAsync applies only what differs between a saved model and a
 * current one, and passes null for unchanged flags. Hotkey registration returns error text, which
 * is shown to the user when it is non-empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using Comparison;
using CyneBex.Common.Models;
using Dialogs2;
using SettingsEditing;
using ResourceHelper;
using ResourceStrings;
using ShellIntegration;
using ShortcutCommands;
using MessageBusFacade;
using LanguageChoices;

namespace ModelSync
{
    internal class ModelSyncHelper
    {
        /// <summary>
        /// Applies every setting regardless of its prior state; because it returns void, callers
        /// cannot await it or observe its exceptions.
        /// </summary>
        public static async void SyncModelAsync(SettingsModel currentModel)
        {
            // Argument order is right menu, My Computer, left navigation, auto run, then the icon
            // map, which is null here; CompareModelsAsync uses the same order.
            await ContextMenuRegistrar.ApplyMenuOptionsAsync(new bool?(currentModel.GetRightMenu()), new bool?(currentModel.IsMyComputerEnabled()), new bool?(currentModel.IsLeftNavigationEnabled()), new bool?(currentModel.IsAutoRun()), null);
            string str1 = ShortcutCommands.CommandRegistry.RegisterGlobalHotKey(currentModel.GetConfigColors());
            ModelSnapshot str = currentModel.GetSelectedLanguage();
            ThemeLoader.LoadThemeFile(str.GetResourceName(), str.GetTitle());
            StringBuilder stringBuilder = new StringBuilder();
            // Only a non-empty hotkey error is collected, so no message box appears when
            // registration succeeds.
            if (!string.IsNullOrEmpty(str1))
                stringBuilder.AppendLine(str1);
            string message = stringBuilder.ToString();
            if (!string.IsNullOrEmpty(message))
                MessageBoxHelper.ShowError(message);
        }

        /// <summary>
        /// Theme changes are applied at once; the result of the shell call becomes the return
        /// value.
        /// </summary>
        public static async Task<bool> CompareModelsAsync(SettingsModel configModel, SettingsModel currentModel)
        {
            ModelSyncHelper.UpdateThemeIfChanged(configModel, currentModel);
            ModelSyncHelper.UpdateFallbackThemeIfChanged(configModel, currentModel);
            string message1 = CommandRegistry.RegisterGlobalHotKey(currentModel.GetConfigColors());
            if (!string.IsNullOrEmpty(message1))
                MessageBoxHelper.ShowError(message1);
            // Null means unchanged. Whatever their names, wallpaper takes auto run, transparency
            // the right menu, colors My Computer and matchModeOnly left navigation.
            bool? wallpaper = new bool?();
            bool? transparency = new bool?();
            bool? colors = new bool?();
            bool? matchModeOnly = new bool?();
            // Both keys exist up front, so the indexer below cannot miss; true collects enabled
            // icon names and false collects disabled ones.
            Dictionary<bool, List<string>> dictionary = new Dictionary<bool, List<string>>()
            {
                { true, new List<string>() },
                { false, new List<string>() }
            };
            bool? nullable;
            if (configModel.IsAutoRun() != currentModel.IsAutoRun())
            {
                nullable = new bool?(currentModel.IsAutoRun());
                wallpaper = nullable;
            }
            if (configModel.GetRightMenu() != currentModel.GetRightMenu())
            {
                nullable = new bool?(currentModel.GetRightMenu());
                transparency = nullable;
            }
            if (configModel.IsMyComputerEnabled() != currentModel.IsMyComputerEnabled())
            {
                nullable = new bool?(currentModel.IsMyComputerEnabled());
                colors = nullable;
            }
            if (configModel.IsLeftNavigationEnabled() != currentModel.IsLeftNavigationEnabled())
            {
                nullable = new bool?(currentModel.IsLeftNavigationEnabled());
                matchModeOnly = nullable;
            }
            // With file icons off, both lists stay empty, but the map is still passed.
            if (currentModel.IsFileIconEnabled())
            {
                // Except keeps current items that lack a saved item with the same name and enabled
                // state, so only added or toggled icons remain. For example, saved {A on} and
                // current {A off, B on} give false: [A] and true: [B].
                foreach (IconItemView item in currentModel.GetFileIconList().Except<IconItemView>(configModel.GetFileIconList(), new DelegateComparer<IconItemView>((x, y) => x.ReadName() == y.ReadName() && x.IsEnabled() == y.IsEnabled())).ToList<IconItemView>())
                    dictionary[item.IsEnabled()].Add(item.ReadName());
            }
            return await ShellIntegration.ContextMenuRegistrar.ApplyMenuOptionsAsync(transparency, colors, matchModeOnly, wallpaper, dictionary);
        }

        private static void UpdateThemeIfChanged(SettingsModel configModel, SettingsModel currentModel)
        {
            // Reloads the selected theme only when the selected-language values differ between the
            // two models.
            if (((FontSizeItem)configModel.GetSelectedLanguage()).GetValues() != ((FontSizeItem)currentModel.GetSelectedLanguage()).GetValues())
            {
                ModelSnapshot snapshot = currentModel.GetSelectedLanguage();
                ThemeLoader.LoadThemeFile(snapshot.GetResourceName(), snapshot.GetTitle());
            }
        }

        private static void UpdateFallbackThemeIfChanged(SettingsModel configModel, SettingsModel currentModel)
        {
            if (configModel.GetInternalLanguage().GetValues() != currentModel.GetInternalLanguage().GetValues())
                ThemeLoader.LoadFallbackTheme(currentModel.GetInternalLanguage().GetValues());
        }

        /// <summary>
        /// With askUser false, the restart happens without a prompt; a null or empty message falls
        /// back to the localized default, and answering No cancels.
        /// </summary>
        public static void ConfirmAndReset(bool askUser = true, string message = null)
        {
            bool flag = true;
            if (askUser)
            {
                if (string.IsNullOrEmpty(message))
                    message = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.sysExplorerReset);
                if (MessageBoxHelper.ShowPleaseSelectYesNo(message) == MessageBoxResult.No)
                    flag = false;
            }
            if (!flag)
                return;
            AppRestarter.RestartExplorer();
        }

        /// <summary>
        /// Publishes the looked-up key with an empty payload.
        /// </summary>
        internal static void ShowNotice() => MessageBusFacade.ConfigStore.Publish(StringTable.dlkG5CVw4QA(14476), "");
    }
}
