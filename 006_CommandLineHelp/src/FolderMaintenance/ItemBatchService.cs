/*
 * Applies, replaces or removes folder icons for batches of folder paths and records each change as
 * a ShellLink in FolderEntryStore. The creation methods pass each path through ApplyColorEffect or
 * ApplyIconEffect. Those build the icon with FolderIconManager, prepare the folder and write the
 * icon. Only paths that succeed get an entry, and all entries are added in one call.
 * ProcessAndDeleteFolders resets folders and drops their entries. When anything changed, it
 * schedules a delayed shell refresh of their parent directories.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CollectionHelpers;
using ColorItems;
using EffectAvailability;
using EffectModels;
using FolderEntries;
using FolderIcons;
using FolderIconStyling;
using ItemArguments;
using ItemDescriptions;
using StyleTargetKinds;
using Scheduling;
using SettingsStore;
using ShellLinks;
using ShellNotifications;
using ShortcutItems;

namespace FolderMaintenance
{
	internal class ItemBatchService
	{
		/// <summary>
		/// Shared by every ApplyIconEffect call. Nothing in this class assigns it, so it keeps its
		/// default of false.
		/// </summary>
		private static bool isLocked;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DeleteFolders(List<string> folderPath, int delay = 1000)
		{
			// A null or empty list schedules nothing.
			if (EnumerableExtensions.IsNullOrEmpty(folderPath))
			{
				return;
			}
			// The refresh runs through DelayedRunner with the given delay, 1000 by default.
			DelayedRunner.RunDelayed(delegate
			{
				// Each path is lowercased and cut at its last backslash to give its parent folder.
				// Grouping removes duplicates, so "C:\A\x" and "c:\a\y" both yield "c:\a", which
				// is refreshed once.
				foreach (string folder in folderPath.GroupBy((string item) => item.ToLower().Remove(item.LastIndexOf('\\'))).Select((IGrouping<string, string> item) => item.Key))
				{
					if (Directory.Exists(folder))
					{
						ShellNotifier.RefreshDirectory(folder);
					}
				}
			}, delay);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ProcessAndDeleteFolders(List<string> pathExs)
		{
			// The extension-check setting is read once per batch.
			bool needCheckExtensions = AppSettings.GetInstance().GetOptions().GetCheckExtensions();
			bool changed = false;
			foreach (string pathEx in pathExs)
			{
				// The non-short-circuit |= makes every folder get reset even after an earlier one
				// reported a change.
				changed |= FolderIconWriter.ResetFolder(pathEx, needCheckExtensions);
			}
			// Entries are removed for all paths, whether or not their reset succeeded.
			FolderEntryStore.RemoveEntries(pathExs);
			if (changed)
			{
				DeleteFolders(pathExs);
			}
			return changed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CreateItemsWithColor(List<string> pathExs, Color color, string arguments = null)
		{
			bool created = false;
			List<ShellLink> list = new List<ShellLink>();
			foreach (string pathEx in pathExs)
			{
				EffectSettings effect = ApplyColorEffect(pathEx, color);
				// A null effect means the icon could not be applied, so that path gets no entry.
				// The result is true if any path succeeded.
				bool applied = effect != null;
				if (applied)
				{
					ShellLink link = FolderEntryStore.CreateColorEntry(pathEx, color);
					((IHasArguments)link).SetArguments(arguments);
					// Links for VIP effects are tagged "X".
					if (effect.VipEffect)
					{
						link.SetTag("X");
					}
					list.Add(link);
				}
				created |= applied;
			}
			if (list.Count > 0)
			{
				FolderEntryStore.AddEntries(list);
			}
			return created;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CreateItemsWithIcon(List<string> pathExs, string iconFile, string arguments = null)
		{
			bool created = false;
			List<ShellLink> list = new List<ShellLink>();
			foreach (string pathEx in pathExs)
			{
				bool applied = ApplyIconEffect(pathEx, iconFile, out var iconPath);
				if (applied)
				{
					ShellLink link = FolderEntryStore.CreateIconEntry(pathEx, iconFile, true);
					((IHasDescription)link).SetDescription(iconPath);
					((IHasArguments)link).SetArguments(arguments);
					list.Add(link);
				}
				created |= applied;
			}
			if (list.Count > 0)
			{
				FolderEntryStore.AddEntries(list);
			}
			return created;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static EffectSettings ApplyColorEffect(string path, Color color)
		{
			// Transparent means removing the color: the folder icon is reset and a non-VIP effect
			// is reported on success.
			if (color == Color.Transparent)
			{
				if (!FolderIconWriter.ResetFolderIcon(path))
				{
					return null;
				}
				return new EffectSettings
				{
					VipEffect = false
				};
			}
			ItemType addEffectFlag = ItemType.BasePad;
			bool vipEffect = AppSettings.GetInstance().GetOptions().GetVipEffectEnabled();
			// The VIP effect is used only when the setting is on and EffectChecker also allows it
			// for this path.
			vipEffect &= EffectChecker.VipEffect(path, addEffectFlag);
			ColoredItem coloredItem = new ColoredItem
			{
				VipEffect = vipEffect,
				Color = color,
				Path = path
			};
			coloredItem.SetKind(addEffectFlag);
			EffectSettings effect = FolderIconManager.BuildFolderIcon(coloredItem);
			string text = effect.GetTitle();
			// When the effect is visible, its subtitle replaces the title as the icon text written
			// to the folder.
			if (effect.GetIsVisible())
			{
				text = effect.GetSubtitle();
			}
			FolderIconWriter.PrepareFolder(path);
			if (!FolderIconWriter.SetFolderIcon(path, text, 0))
			{
				// A failed write returns null, so the caller adds no entry for this path.
				effect = null;
			}
			return effect;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool ApplyIconEffect(string path, string iconFile, out string iconPath)
		{
			ShortcutItem shortcutItem = new ShortcutItem
			{
				IconPath = iconFile,
				Path = path
			};
			shortcutItem.SetIsLocked(isLocked);
			shortcutItem.SetKind(ItemType.BasePad);
			EffectSettings effect = FolderIconManager.ApplyCustomIcon(shortcutItem);
			string text = effect.GetTitle();
			if (effect.GetIsVisible())
			{
				text = effect.GetSubtitle();
			}
			// The description path comes from the title, not from the text written to the folder.
			iconPath = effect.GetTitle();
			// "@" and the sort order are appended when the order is nonzero or the path does not
			// end in ".ico". For example, "a.dll" with order 0 becomes "a.dll@0", "a.ico" with
			// order 0 stays as is, and "a.ico" with order 3 becomes "a.ico@3".
			if (effect.GetSortOrder() != 0)
			{
				iconPath = iconPath + "@" + effect.GetSortOrder();
			}
			else if (!iconPath.EndsWith(".ico"))
			{
				iconPath = iconPath + "@" + effect.GetSortOrder();
			}
			FolderIconWriter.PrepareFolder(path);
			// The sort order is passed as the third argument of SetFolderIcon. Its boolean result
			// decides whether the caller adds an entry.
			return FolderIconWriter.SetFolderIcon(path, text, effect.GetSortOrder());
		}
	}
}
