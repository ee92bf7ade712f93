/*
 * Maps hotkey identifiers to static command methods and registers the user's configured hotkeys
 * with a hotkey service. The static constructor scans this class by reflection for public static
 * methods marked with CommandAttribute and stores each as an Action under the attribute's Params
 * string. RegisterTrayClickAction initializes the service with a window handle and registers each
 * usable configured item whose Id matches a command, while RegisterGlobalHotKey clears and
 * re-registers them. Both return null on success or a comma-joined list of failures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Text;
using CyneBex.Common.Models;
using ColorStringHelpers;
using ShortcutOverlayKinds;
using Localization2;
using ResourceStrings;
using ShellIntegration;
using ShellSelection;
using WindowManagement;
using GlobalHotkeys;
using AppContext = AppSettingsContext.AppContext;

namespace ShortcutCommands
{
    public class CommandRegistry
    {
        static string defaultShortcut = ColorConverter2.ToHtml(Color.LawnGreen);
        private static HotkeyManager _hotKeyService;
        private static Dictionary<string, Action> _commands;

        static CommandRegistry()
        {
            _commands = new Dictionary<string, Action>();
            // Each marked method must be public, static, parameterless and return void to bind to
            // Action. Each Params value must be unique, since Dictionary.Add throws on a duplicate
            // key.
            foreach (MethodInfo method in typeof(CommandRegistry).GetMethods(BindingFlags.Static | BindingFlags.Public))
            {
                foreach (object attribute in method.GetCustomAttributes(false))
                {
                    if (attribute is CommandAttribute)
                    {
                        string key = (attribute as CommandAttribute).Params;
                        Delegate action = Delegate.CreateDelegate(typeof(Action), method);
                        _commands.Add(key, (Action)action);
                    }
                }
            }
        }

        public static HotkeyManager GetHotkeyService()
        {
            // Created lazily on first request and kept for later calls. SetHotkeyService can
            // replace it.
            if (_hotKeyService == null)
            {
                _hotKeyService = new HotkeyManager();
            }
            return _hotKeyService;
        }

        public static void SetHotkeyService(HotkeyManager value)
        {
            _hotKeyService = value;
        }

        public static string RegisterTrayClickAction(IntPtr hwnd)
        {
            // The service is initialized with the window handle before any hotkey is registered.
            GetHotkeyService().Initialize(hwnd);
            return RegisterAllHotKey(AppContext.GetInstance().AppSettingModel.ConfigColors);

        }

        public static string OnWindowRenderFinish(IntPtr hwnd) => RegisterTrayClickAction(hwnd);
        public static string RegisterGlobalHotKey(IEnumerable<HotKeyItem> appConfigColors)
        {
            ((HotkeyService)_hotKeyService).ClearHotKey();
            return RegisterAllHotKey(appConfigColors);
        }

        private static string RegisterAllHotKey(IEnumerable<HotKeyItem> allColors)
        {
            List<string> errorColors = new List<string>();
            foreach (HotKeyItem color in allColors)
            {
                // Items that are not usable, whose Id has no command, or whose KeyCode is 0 are
                // skipped without an error entry.
                if (color.IsUsable)
                {
                    string commandKey = color.Id;
                    if (_commands.Keys.Contains(commandKey))
                    {
                        // Modifier flags combine bit by bit: Alt is 1, Ctrl is 2 and Shift is 4,
                        // so Ctrl+Shift gives 6.
                        int fsModifiers = 0;
                        if (color.IsSelectCtrl)
                        {
                            fsModifiers |= 2;
                        }
                        if (color.IsSelectAlt)
                        {
                            fsModifiers |= 1;
                        }
                        if (color.IsSelectShift)
                        {
                            fsModifiers |= 4;
                        }
                        if (color.KeyCode != 0)
                        {
                            bool result = ((HotkeyService)_hotKeyService).RegisterHotKey(fsModifiers, (Keys)color.KeyCode, _commands[commandKey]);
                            if (!result)
                            {
                                string errmsg = StringExtensions.ResolveText(UiStrings.shortcutKeyCccupied);
                                // A failed registration records the item's name with the
                                // occupied-key text, and the remaining items still get registered.
                                errorColors.Add(StringTable.GetString(14898) + color.Name + StringTable.GetString(14904) + errmsg);
                            }
                        }
                    }
                }
            }
            string errmsg2 = null;
            if (errorColors.Count > 0)
            {
                errmsg2 = string.Join(",", errorColors);

            }
            return errmsg2;
        }

        [Command("81867176-2021-1111-0101-3db410ea1999")]
        public static void ApplyFirstShortcut()
        {
            List<string> selectedPaths = ShellSelectionReader.GetSelectedPaths();
            if (selectedPaths == null)
            {
                return;
            }

            var appConfigColorModel = AppContext.GetInstance().AppSettingModel.ConfigColors.FirstOrDefault(item => item.Id == StringTable.GetString(41878));
            // Without a matching configured item the LawnGreen HTML colour string is used.
            // Otherwise the item's Tag text is used.
            string primaryKey = defaultShortcut;
            if (appConfigColorModel != null)
            {
                primaryKey = appConfigColorModel.Tag.ToString();
            }

            ContextMenuRegistrar.ApplyStyleAsync(selectedPaths, primaryKey, null);
        }
        [Command("81867176-2021-3333-0101-3db410ea1222")]
        public static void ApplySecondShortcut()
        {
            List<string> selectedPaths = ShellSelectionReader.GetSelectedPaths();
            if (selectedPaths == null)
            {
                return;
            }

            var conversionType = IconType2.Hex;
            var appConfigColorModel = AppContext.GetInstance().AppSettingModel.ConfigColors.FirstOrDefault(item => item.Id == StringTable.GetString(41954));
            if (appConfigColorModel != null)
            {
                // Tag holds an index into the list from EnumServices.GetColorTypes, so it must
                // convert to an int within that list's range. Without a matching item, Hex is
                // used.
                var index = Convert.ToInt32(appConfigColorModel.Tag);
                conversionType = EnumServices.GetColorTypes()[index].ConversionColorType;
            }

            ContextMenuRegistrar.ApplyIcon(selectedPaths, conversionType, null);
        }

        [Command("1")]
        public static void ToggleFirstWindow()
        {
            WindowManager.ToggleFirstWindow(null);
        }

        [Command("2")]
        public static void ToggleSecondWindow()
        {
            WindowManager.ToggleSecondWindow(null);
        }
    }
}
