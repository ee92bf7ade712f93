using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ColorItems;
using FolderIconStyling;
using Microsoft.Win32;
using StyleTargetKinds;
using ShellEntries;
using ShellNotifications;
using ShortcutItems;

namespace FolderSyncApp
{
    /// <summary>
    /// Drive icons: Explorer shows the icon named under the user's Drives\&lt;letter&gt;\DefaultIcon, which
    /// Colors.exe writes without elevation (style requests do not elevate). The styled drives are
    /// recorded in drives.json, where the shell extension lists them.
    /// </summary>
    public class FolderSync
    {
        private const string DriveIcons = @"Software\Classes\Applications\Explorer.exe\Drives\";

        private static readonly EntryStore<ShellEntry> store = new EntryStore<ShellEntry>("drives.json");

        private static bool SetDriveIcon(string drive, string icon)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(DriveIcons + char.ToUpperInvariant(drive[0]) + @"\DefaultIcon"))
            {
                key.SetValue(null, icon);
            }
            return true;
        }

        public static bool AddFoldersWithColor(List<string> drives, Color color)
        {
            bool result = true;
            var styled = new List<ShellEntry>();
            foreach (string drive in drives)
            {
                var item = new ColoredItem { Path = drive, Color = color };
                item.SetKind(ItemType.Drive);
                var effect = FolderIconManager.BuildFolderIcon(item);
                bool applied = effect != null && SetDriveIcon(drive, effect.GetTitle());
                if (applied)
                {
                    styled.Add(new ShellEntry { Path = drive, Style = ColorTranslator.ToHtml(color) });
                }
                result &= applied;
            }
            store.AddEntries(styled);
            return result;
        }

        public static bool ChangeStyleForDrive(List<string> drives, string style)
        {
            bool result = true;
            foreach (string drive in drives)
            {
                var item = new ShortcutItem { Path = drive, IconPath = style };
                item.SetKind(ItemType.Drive);
                var effect = FolderIconManager.ApplyCustomIcon(item);
                result &= SetDriveIcon(drive, effect.GetTitle() + "," + effect.GetSortOrder());
            }
            store.AddEntries(drives.Select(drive => new ShellEntry { Path = drive, Style = style, IsIcon = true }));
            return result;
        }

        public static bool RemoveFolders(List<string> drives, bool keepFiles)
        {
            foreach (string drive in drives)
            {
                Registry.CurrentUser.DeleteSubKeyTree(DriveIcons + char.ToUpperInvariant(drive[0]), false);
            }
            store.RemoveEntries(drives);
            NotifyShellChanged();
            return true;
        }

        public static void NotifyShellChanged() => ShellNotifier.RefreshAll();
    }
}
