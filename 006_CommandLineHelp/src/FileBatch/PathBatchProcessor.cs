/*
 * Applies or removes custom icons for a batch of file paths and keeps FileEntryStore in step with
 * those changes. ProcessPaths removes the stored entries, resets the icons and then refreshes the
 * shell. The two creation methods build an icon for each path from either a color or an icon file.
 * They write that icon wherever FileIconWriter allows and add one entry per path to the store in a
 * single call.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using ColorItems;
using FileEntries;
using FileIcons;
using FolderIconStyling;
using ItemArguments;
using ItemDescriptions;
using IconFileTypes;
using StyleTargetKinds;
using ShellEntries;
using ShellNotifications;
using ShortcutItems;

namespace FileBatch
{
	internal class PathBatchProcessor
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RunCleanup()
		{
			ShellNotifier.RefreshAll();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsPathSupported(string path)
		{
			return PathTypeChecker.IsSupported(path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ProcessPaths(List<string> paths, bool refresh = true)
		{
			// Entries are removed before icons are reset. The returned flag also forces a shell
			// refresh below.
			bool removed = FileEntryStore.RemoveEntries(paths);
			foreach (string item in paths)
			{
				if (FileIconWriter.CanSetIcon(item))
				{
					FileIconWriter.ResetIcon(item);
				}
			}
			// With refresh false and removed true, the refresh still runs. It is skipped only when
			// both are false.
			if (refresh || removed)
			{
				RunCleanup();
			}
			return removed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CreateShortcuts(List<string> paths, Color color, string arguments = null)
		{
			List<ShellEntry> list = new List<ShellEntry>();
			foreach (string item in paths)
			{
				ColoredItem coloredItem = new ColoredItem
				{
					Color = color,
					Path = item
				};
				coloredItem.SetKind(ItemType.Effect);
				// The built icon's title serves as both the file's icon path and the entry
				// description.
				string iconPath = FolderIconManager.BuildFolderIcon(coloredItem).GetTitle();
				if (FileIconWriter.CanSetIcon(item))
				{
					FileIconWriter.SetIcon(item, iconPath);
				}
				// The entry is created from the lowercased path, whereas CreateShortcutsWithIcon
				// keeps the path's case.
				ShellEntry entry = FileEntryStore.CreateColorEntry(item.ToLower(), color);
				((IHasDescription)entry).SetDescription(iconPath);
				((IHasArguments)entry).SetArguments(arguments);
				list.Add(entry);
			}
			// An empty path list skips AddEntries. The method returns true either way.
			if (list.Count > 0)
			{
				FileEntryStore.AddEntries(list);
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CreateShortcutsWithIcon(List<string> files, string iconFile, string arguments = null)
		{
			List<ShellEntry> list = new List<ShellEntry>();
			foreach (string file in files)
			{
				ShortcutItem shortcutItem = new ShortcutItem
				{
					IconPath = iconFile,
					Path = file
				};
				// File shortcuts are always created locked, unlike folder icons, which use
				// ItemBatchService's shared flag.
				shortcutItem.SetIsLocked(true);
				shortcutItem.SetKind(ItemType.Effect);
				string iconPath = FolderIconManager.ApplyCustomIcon(shortcutItem).GetTitle();
				if (FileIconWriter.CanSetIcon(file))
				{
					FileIconWriter.SetIcon(file, iconPath);
				}
				ShellEntry item = FileEntryStore.CreateIconEntry(file, iconPath);
				((IHasArguments)item).SetArguments(arguments);
				list.Add(item);
			}
			if (list.Count > 0)
			{
				FileEntryStore.AddEntries(list);
			}
			return true;
		}
	}
}
