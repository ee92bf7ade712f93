/*
 * Opens icon edit dialogs and reports whether the user confirmed them. The path check first asks
 * for an icon file, and it may hand that file to the shell style routine instead of showing the
 * dialog.
 */
using CyneBex.Common.Models;
using IconEditorDialogs;
using WindowManagement;
using ResourceStrings;
using ShellIntegration;
using VisualEffects;

namespace IconChecks
{
    public class IconStatusChecker
    {
        internal static bool IsIconEnabled() => WindowManager.ShowModal(new IconEditWindow(IconType.DELETE_FROM_LIBRARY)) == true;

        internal static bool ValidateIconPath()
        {
            IconEditWindow window = new IconEditWindow(IconType.DELETE_FROM_PINNED);
            string s1 = window.BrowseForIcon();
            // A null or empty browse result closes the window and reports false.
            if (string.IsNullOrEmpty(s1)) {
                window.Close();
                return false;
            }
            bool flag = false;
            // Paths with the matched ending are passed on without the window being shown, so false
            // is returned for them.
            if (s1.EndsWith(StringTable.dlkG5CVw4QA(10822)))
                ContextMenuRegistrar.ApplyStyleAsync(EffectState.GetEffectSettings().GetAppDataDir(), s1, null);
            else
                flag = WindowManager.ShowModal(window) == true;
            return flag;
        }
    }
}
