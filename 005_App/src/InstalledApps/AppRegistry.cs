/*
 * Reads and writes per-name registry entries in the classes-root and current-user hives, using the
 * 32- or 64-bit view that matches the processor architecture. ReadClassesRootValues and
 * ReadCurrentUserValues each map names to a stored text value. ReadEntries merges both into
 * per-name lists of IconSource items, tagged 1 for classes root and 2 for current user. It can
 * also fill in icon details and a marker flag for each item. SyncEntries reads the entries first
 * and then passes each item's subkey name to SetCurrentUserEntry or SetClassesRootEntry, both of
 * which finish in SetMarker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.Win32;
using CyneBex.Common;
using Bootstrap;
using GuidExtensions;
using RegistryOptions;

namespace InstalledApps
{
    public class AppRegistry
    {
        /// <summary>
        /// Read once when the type initializes, so every later view choice uses this same value.
        /// </summary>
        private static readonly RegistrationCategory Architecture = Bootstrapper.ProcessorArchitecture;

        /// <summary>
        /// Formatted once, and used both as the value written into the marker subkey and as the
        /// value compared against on reads, so both sides use the same text.
        /// </summary>
        private static readonly string GUID_CLSID = GuidConverter.ToFormattedString(new Guid("{EE93E0B3-9C5F-435d-A8D5-DE27404F8850}"));

        /// <summary>
        /// Every architecture other than X64 maps to the 32-bit view. All three Open*Key methods go
        /// through this method.
        /// </summary>
        public static RegistryView GetRegistryView()
        {
            if (Architecture != RegistrationCategory.X64)
            {
                return RegistryView.Registry32;
            }
            return RegistryView.Registry64;
        }

        /// <summary>
        /// Each call opens a fresh base key that the caller owns and must dispose, as every caller
        /// here does with using.
        /// </summary>
        public static RegistryKey OpenCurrentUserKey()
        {
            return RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, GetRegistryView());
        }
        
        public static RegistryKey OpenClassesRootKey()
        {
            return RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, GetRegistryView());
        }

        public static RegistryKey OpenLocalMachineKey()
        {
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, GetRegistryView());
        }

        /// <summary>
        /// Asks for icon details and, by default, includes the current-user pass, unlike
        /// ReadEntries. Returns null when neither hive has a value for the name.
        /// </summary>
        public static List<IconSource> GetEntries(string name, bool appliedOnly = true)
        {
            var results = ReadEntries(new[] { name }, new LookupOptions { Icon = true }, appliedOnly);
            if (results.ContainsKey(name))
            {
                return results[name];
            }
            return null;
        }

        /// <summary>
        /// Each list holds at most one tag-1 item and one tag-2 item. Names found in neither hive
        /// are absent from the result, and a null status skips every extra lookup.
        /// </summary>
        public static Dictionary<string, List<IconSource>> ReadEntries(IEnumerable<string> names, LookupOptions status = null, bool appliedOnly = false)
        {
            // now we want to check whether it is enabled or not.
            var itemList = new Dictionary<string, List<IconSource>>();

            // Tag 1 marks a value found as the default of the classes-root key of the same name.
            var enabledItems = ReadClassesRootValues(names);
            foreach (var pair in enabledItems)
            {
                var name = pair.Key;
                if (!itemList.ContainsKey(name))
                {
                    itemList[name] = new List<IconSource>();
                }
                var item = new IconSource();
                item.SetName(name);
                item.SetDesc(pair.Value);
                item.SetNested(1);
                itemList[name].Add(item);
            }
            // Tag 2 items come only from the current-user pass, so with appliedOnly false every
            // item is tagged 1.
            if (appliedOnly)
            {
                var disabledItems = ReadCurrentUserValues(names);
                foreach (var pair in disabledItems)
                {
                    var name = pair.Key;
                    if (!itemList.ContainsKey(name))
                    {
                        itemList[name] = new List<IconSource>();
                    }
                    var item = new IconSource();
                    item.SetName(name);
                    item.SetDesc(pair.Value);
                    item.SetNested(2);
                    itemList[name].Add(item);
                }
            }
            
            // Opens the classes-root key only when icon or recursive lookup is requested.
            if (status?.Icon == true || status?.IsRecursive() == true)
            {
                using (var rcr = OpenClassesRootKey())
                {
                    foreach (var kv in itemList)
                    {
                        foreach (var item in kv.Value)
                        {
                            var subKeyName = item.GetSubKeyName();

                            // Every item is looked up under classes root, whatever its tag. A
                            // missing key gives null, and the null-conditional calls below then
                            // leave the item unchanged.
                            using (var subKey = rcr.OpenSubKey(subKeyName))
                            {
                                if (status?.Icon == true)
                                {
                                    string iconPath = null;
                                    using (var key = subKey?.OpenSubKey(MagicString.DefaultIcon, false))
                                    {
                                        iconPath = key?.GetValue(null)?.ToString();
                                    }
                                    // If the stored value splits into two parts, for example A and
                                    // 3, the icon path becomes A and the index becomes 3. A single
                                    // part sets only the path.
                                    var results = iconPath?.Split(new string[] {  MagicString.DefaultIconCommaSeparator }, StringSplitOptions.RemoveEmptyEntries);
                                    if (results != null && results.Length > 0)
                                    {
                                        item.SetIconPath(results[0]);
                                        if (results.Length > 1)
                                        {
                                            // A non-numeric second part makes int.Parse throw,
                                            // which ends the whole read.
                                            item.SetIconIndex(int.Parse(results[1]));
                                        }
                                    }
                                    else
                                    {
                                        // Set first as a fallback, so it stays when the second
                                        // lookup below finds nothing. That lookup can replace the
                                        // path but never sets an index.
                                        item.SetIconPath(MagicString.Shell32_Exe);

                                        using (var key = subKey?.OpenSubKey(MagicString.DefaultIcon_Unnecessary, false))
                                        {
                                            iconPath = key?.GetValue(null)?.ToString();
                                        }
                                        results = iconPath?.Split(new string[] { MagicString.MenuIconCommaSeparator }, StringSplitOptions.RemoveEmptyEntries);
                                        if (results != null && results.Length > 0)
                                        {
                                            item.SetIconPath(results[0]);
                                        }
                                    }
                                }
                                // The flag is only ever set to true, and only when the marker's
                                // default value equals GUID_CLSID. Any other value leaves it as it
                                // was.
                                if (status?.IsRecursive() == true)
                                {
                                    using (var key = subKey?.OpenSubKey(MagicString.Colors_Ext_CanEdit, false))
                                    {
                                        var additionalKey = key?.GetValue(null);
                                        if (additionalKey != null && additionalKey.ToString() == GUID_CLSID)
                                        {
                                            item.SetCanEdit(true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return itemList;
        }

        /// <summary>
        /// Single-name wrapper around ReadCurrentUserValues that returns null when no value is
        /// stored.
        /// </summary>
        public static string ReadCurrentUserValue(string name)
        {
            string iconPath = null;

            var items = ReadCurrentUserValues(new[] { name });
            if (items.ContainsKey(name))
            {
                iconPath = items[name];
            }
            return iconPath;
        }

        /// <summary>
        /// Single-name wrapper around ReadClassesRootValues that returns null when no value is
        /// stored.
        /// </summary>
        public static string ReadClassesRootValue(string name)
        {
            string menuText = null;

            var items = ReadClassesRootValues(new[] { name });
            if (items.ContainsKey(name))
            {
                menuText = items[name];
            }
            return menuText;
        }

        /// <summary>
        /// Reads the default value of the classes-root key named after each name.
        /// </summary>
        public static Dictionary<string, string> ReadClassesRootValues(IEnumerable<string> names)
        {
            using (var rcr = OpenClassesRootKey())
            {
                var iconPathDict = new Dictionary<string, string>();
                foreach (var name in names)
                {
                    using (var subKey = rcr.OpenSubKey(name))
                    {
                        if (subKey == null) continue;
                        // The as cast drops non-string values, such as numbers, so those names are
                        // skipped just like missing or empty ones.
                        var text = subKey.GetValue(null) as string;
                        if (string.IsNullOrEmpty(text)) continue;
                        // A name repeated in the input makes Dictionary.Add throw
                        // ArgumentException.
                        iconPathDict.Add(name, text);
                    }
                }
                return iconPathDict;
            }
        }

        /// <summary>
        /// Reads the MenuText value from a current-user path built from fixed constants around each
        /// name. Missing keys and empty values are skipped, and repeated names throw just as in
        /// ReadClassesRootValues.
        /// </summary>
        public static Dictionary<string, string> ReadCurrentUserValues(IEnumerable<string> names)
        {
            var iconPathDict = new Dictionary<string, string>();
            using (var hkcu = OpenCurrentUserKey())
            {
                foreach (var name in names)
                {
                    var path = MagicString.SOFTWARE_Classes_Directory_Background_ContextMenuHandlers + name + MagicString.Paragraph;
                    string iconPath;
                    using (var subKey = hkcu.OpenSubKey(path + MagicString.ShellEx_ContextMenuHandlers_CyneBex, false))
                    {
                        iconPath = subKey?.GetValue(MagicString.MenuText)?.ToString();
                    }

                    if (!string.IsNullOrEmpty(iconPath))
                    {
                        iconPathDict.Add(name, iconPath);
                    }
                }
            }

            return iconPathDict;
        }

        /// <summary>
        /// The read sets recursive and includes both hives. Items are then routed by tag with
        /// isGuid false, so each item's subkey name is used directly as the path. Tag 2 items go to
        /// the current-user hive and tag 1 items go to classes root.
        /// </summary>
        public static bool SyncEntries(IEnumerable<string> selectedItems, bool isApplied)
        {
            bool applied = false;
            var status = new LookupOptions();
            status.SetRecursive(true);
            var results = ReadEntries(selectedItems, status, true);
            foreach (var kv in results)
            {
                // Where is lazy, so Count() runs the filter once and the foreach runs it again.
                var enableItems = kv.Value.Where(f => f.GetNested() == 2);
                if (enableItems.Count() > 0)
                {
                    foreach (var item in enableItems)
                    {
                        SetCurrentUserEntry(item.GetSubKeyName(), isApplied, false);
                    }
                }
                var disableItems = kv.Value.Where(f => f.GetNested() == 1);
                if (disableItems.Count() > 0)
                {

                    foreach (var item in disableItems)
                    {
                        SetClassesRootEntry(item.GetSubKeyName(), isApplied, false);
                    }
                }
            }
            return applied;
        }

        /// <summary>
        /// Opens or creates the path as writable. Applying writes GUID_CLSID as the default value
        /// of the marker subkey. Removing deletes the marker only when it holds that value. Returns
        /// true only when it writes or deletes.
        /// </summary>
        private static bool SetMarker(RegistryKey hkcu, string path, bool isApplied)
        {
            bool applied = false;
            using (var key = hkcu.CreateSubKey(path, true))
            {
                if (key == null)
                {
                    // Returns false without touching the marker when the path key cannot be opened
                    // or created.
                    return false;
                }
                else
                {
                    if (isApplied)
                    {
                        using (var subKey1 = key.CreateSubKey(MagicString.Colors_Ext_CanEdit))
                        {
                            subKey1.SetValue(null, GUID_CLSID);
                            applied = true;
                        }
                    }
                    else
                    {
                        using (var subKey2 = key.OpenSubKey(MagicString.Colors_Ext_CanEdit, true))
                        {
                            if (subKey2 == null)
                            {
                                // A missing marker subkey counts as nothing removed.
                                return false;
                            }
                            else
                            {
                                var value = subKey2.GetValue(null);
                                if (value != null && value.ToString() == GUID_CLSID)
                                {
                                    // The false argument means a marker already gone raises no
                                    // exception.
                                    key.DeleteSubKey(MagicString.Colors_Ext_CanEdit, false);
                                    applied = true;
                                }
                            }
                        }
                    }
                }
            }
            return applied;
        }

        /// <summary>
        /// With isGuid set, the name is first resolved through ReadCurrentUserValue and that stored
        /// text becomes the path. An empty or missing path returns false without opening the hive.
        /// </summary>
        internal static bool SetCurrentUserEntry(string name, bool isApplied = true, bool isGuid = true)
        {
            bool applied = false;
            var path = name;
            if (isGuid)
            {
                path = ReadCurrentUserValue(name); // get from menu text if it is guid.
            }
            if (string.IsNullOrEmpty(path)) return applied;

            using (var hkcu = OpenCurrentUserKey())
            {
                // Current-user writes go under a fixed prefix, whereas classes-root paths are used
                // as given.
                var childPath = MagicString.CurrentUserClassesPrefix + path;
                applied = SetMarker(hkcu, childPath, isApplied);
            }
            return applied;
        }

        /// <summary>
        /// Works the same as SetCurrentUserEntry, but resolves and writes in the classes-root hive
        /// with the path unprefixed.
        /// </summary>
        internal static bool SetClassesRootEntry(string name, bool isApplied = true, bool isGuid = true)
        {
            bool applied = false;
            var path = name;
            if (isGuid)
            {
                path = AppRegistry.ReadClassesRootValue(name); // get from menu text if it is guid.
            }
            if (string.IsNullOrEmpty(path)) return applied;

            using (var hkcr = OpenClassesRootKey())
            {
                var childPath = path;

                applied = SetMarker(hkcr, childPath, isApplied);
            }

            return applied;
        }
    }
}
