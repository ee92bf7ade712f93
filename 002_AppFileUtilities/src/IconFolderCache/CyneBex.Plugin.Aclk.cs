/*
 * Builds colored or imported icon files for folders, files and drives, and applies, resets or
 * removes icon styles on groups of paths. ApplyIconToFolder and ImportFolderIcon both ask
 * GetIconStorageDirectory where to write an icon file, then return a FolderIconResult holding the
 * file's path, name and whether it was stored in place. ApplyStyleToPaths and RemoveFolderIcons
 * sort the paths by kind through PathClassifier and start one background task for each present
 * folder, file or drive group. They block until every task finishes, and only then report paths of
 * kind Other. The nested job objects carry each call's inputs to its tasks and are fully set
 * before any task starts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CyneBex.Common;
using CyneBex.Common.Models;
using CyneBex.Hgc;
using CyneBex.Icons;
using CyneBex.Properties.Resources;
using CyneBex.Shell;
using CyneBex.Shell.Extras;
using CyneBex.Shell.Models;
using Widgets.Colors;

namespace IconFolderCache
{
	/// <summary>
	/// Holds no state of its own; every call builds fresh job objects, so separate calls share
	/// nothing here.
	/// </summary>
	public class FolderIconApplier
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static IconImage LoadSourceIcon(ColoredControl control)
		{
			string text = control.Path;
			IconPathKind pathKind = control.GetIcon4Type();
			// The flag is captured on entry and written back after the drive and folder lookups,
			// so the control's VipEffect leaves this method with the value it had on entry.
			bool vipEffect = control.VipEffect;
			IconImage result;
			// For files the extension decides: ICON-type files are loaded directly, and other
			// types use the resource registered for their extension.
			if (pathKind == IconPathKind.File)
			{
				string extension = Path.GetExtension(text);
				if (SupportedTypeInfo.IsByICON(extension))
				{
					result = ICOFile.Load(text);
				}
				else
				{
					string resourcePath = FileTypeRegistry.GetResourcePath(extension);
					bool flag = string.IsNullOrEmpty(resourcePath);
					if (flag)
					{
						// No registered resource means no icon; ApplyIconToFolder treats this null
						// as failure and writes nothing.
						result = null;
					}
					else
					{
						OriginIcon originIcon = new OriginIcon(KnownResourceIds.TempSubFolder);
						originIcon.SetName(resourcePath);
						result = originIcon;
					}
				}
			}
			else
			{
				// For a kind other than Drive or Folder, this default location is passed to
				// ExtractIcon unchanged.
				IconLocation iconLocation = default(IconLocation);
				if (pathKind == IconPathKind.Drive)
				{
					if (vipEffect)
					{
						iconLocation = StdIcon.GetStdIconByCopyIcon(text);
					}
					else
					{
						// Only the first character is passed, so "D:\Data" is looked up as drive
						// 'D'; the path must not be empty.
						iconLocation = StdIcon.GetStdIcon(text[0]);
					}
				}
				else if (pathKind == IconPathKind.Folder)
				{
					if (vipEffect)
					{
						iconLocation = StdIcon.GetWinLocalFileIconByShell(text);
					}
					else
					{
						iconLocation = StdIcon.GetWinLocalFileIconByPath();
					}
				}
				// A failed extraction is logged, but the null still goes back to the caller.
				result = ColorsHelper.ExtractIcon(iconLocation.IconPath, iconLocation.IconIndex);
				bool flag2 = result == null;
				if (flag2)
				{
					CmdPrinter.PrintError(string.Format(StringResources.ResExtractIconFailed, iconLocation.IconPath, iconLocation.IconIndex));
				}
				control.VipEffect = vipEffect;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FolderIconResult ApplyIconToFolder(ColoredControl control)
		{
			bool flag;
			string text = GetIconStorageDirectory(control.Path, out flag);
			string text2;
			IconImage bitmap;
			// Transparent skips loading any source icon and writes a blank icon cleared to the
			// theme's transparent color.
			if (control.Color == Color.Transparent)
			{
				text2 = FileUtils.ToChinese(Color.Transparent, control.GetIcon4Type());
				bitmap = new OriginIcon("");
				bitmap.Clear(ThemeColors.GetTransparent());
			}
			else
			{
				// Only a non-transparent color needs a source icon; that icon is recolored and
				// then saved under a name built from path, color, kind and VipEffect.
				IconImage bitmap2 = LoadSourceIcon(control);
				bool flag2 = bitmap2 == null;
				if (flag2)
				{
					return null;
				}
				bitmap = ColorsHelper.MakeColors(bitmap2, control.Color);
				text2 = FileUtils.EditorFileName(control.Path, control.Color, control.GetIcon4Type(), control.VipEffect);
			}
			// The icon is saved into the directory chosen by GetIconStorageDirectory, and the
			// result records that full path, the bare name and the in-place flag.
			string text3 = Path.Combine(text, text2);
			IconFiles.SaveAsFile(bitmap, text3);
			FolderIconResult folderIconResult = new FolderIconResult
			{
				VipEffect = control.VipEffect,
			};
			folderIconResult.SetIconPath(text3);
			folderIconResult.SetIconName(text2);
			folderIconResult.SetInPlace(flag);
			return folderIconResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FolderIconResult ImportFolderIcon(EditIcon editIcon)
		{
			IconLocation? iconLocation = ShellIcons.GetIconByCopyIcon(editIcon.IconPath);
			FolderIconResult folderIconResult = new FolderIconResult();
			folderIconResult.SetIconPath((iconLocation != null) ? iconLocation.Value.IconPath : null);
			folderIconResult.SetIconIndex(iconLocation.Value.IconIndex);
			FolderIconResult folderIconResult2 = folderIconResult;
			bool flag;
			string text = GetIconStorageDirectory(editIcon.Path, out flag);
			folderIconResult2.SetInPlace(flag);
			// A one-character drive directory gets a trailing backslash so it is treated as the
			// drive root when combined below.
			bool flag2 = editIcon.GetIcon4Type() == IconPathKind.Drive && flag && text.Length == 1;
			if (flag2)
			{
				text += "\\";
			}
			string iconPath = iconLocation.Value.IconPath;
			// Only the first character of the icon's path is checked, as its drive letter; an
			// available source drive also permits a copy when the icon is not stored in place.
			bool flag3 = Win32Shell.GetDriveAvailable(iconPath[0]);
			int iconIndex = iconLocation.Value.IconIndex;
			// A ".ico" source is copied as a file; any other source is extracted at its index and
			// saved as a new .ico.
			bool flag4 = iconPath.EndsWith(".ico");
			if (flag4)
			{
				string fileName = Path.GetFileName(iconPath);
				bool flag5 = flag || flag3;
				// When neither condition holds, the result keeps the original icon location
				// reported by the shell.
				if (flag5)
				{
					bool flag6 = flag;
					if (flag6)
					{
						// Icons stored in place always use one fixed file name.
						fileName = "win箭头.ico";
					}
					string text2 = Path.Combine(text, fileName);
					// An existing file of that name is not overwritten; a generated name is used
					// instead.
					bool flag7 = File.Exists(text2);
					if (flag7)
					{
						fileName = FileUtils.EditorFileName(editIcon.IconPath, Color.Red, IconPathKind.Folder, false);
						text2 = Path.Combine(text, fileName);
					}
					File.Copy(iconPath, text2, true);
					// Runs after the copy so the security change applies to the new file.
					FileUtils.ClearFileSecurity(text2);
					folderIconResult2.SetIconName(fileName);
					folderIconResult2.SetIconPath(text2);
				}
			}
			else if (editIcon.ShowIconIsExists() || flag || flag3)
			{
				IconImage bitmap = IconFiles.LoadIcon(iconLocation.Value);
				// For example, "shell32.dll" at index 4 gives "shell32_4.ico".
				string text3 = Path.GetFileNameWithoutExtension(iconPath) + "_" + iconIndex.ToString() + ".ico";
				string text4 = Path.Combine(text, text3);
				bool flag8 = File.Exists(text4);
				if (flag8)
				{
					text3 = FileUtils.EditorFileName(editIcon.IconPath, Color.Red, IconPathKind.Folder, false);
					text4 = Path.Combine(text, text3);
				}
				bitmap.SaveAsIcon(text4);
				// The saved file contains only the extracted icon, so its index is reset to 0.
				folderIconResult2.SetIconIndex(0);
				folderIconResult2.SetIconName(text3);
				folderIconResult2.SetIconPath(text4);
			}
			return folderIconResult2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetIconStorageDirectory(string path, out bool flag)
		{
			// flag is true only when the icon will be stored inside the target folder or drive
			// itself.
			flag = false;
			bool driveAvailable = Win32Shell.GetDriveAvailable(path[0]);
			IconLocalType iconType = AppSettings.GetInstance().GetIconSettings().GetIconLocalType();
			string result = path;
			bool flag2 = !File.Exists(path);
			if (flag2)
			{
				// A path that is not an existing file (a folder or drive) is used in place when
				// its drive is available or the setting is Original; "D" becomes "D\".
				bool flag3 = driveAvailable || iconType == IconLocalType.Original;
				if (flag3)
				{
					flag = true;
					bool flag4 = path.Length == 1;
					if (flag4)
					{
						return path + "\\";
					}
					return path;
				}
			}
			else
			{
				// Existing files never store icons beside themselves; they go to the shared icon
				// cache.
				result = AppPaths.IconCacheDirectory;
			}
			// A custom directory setting overrides both the cache and a non-in-place folder path.
			bool flag5 = iconType == IconLocalType.CustomDirectory;
			if (flag5)
			{
				result = AppSettings.GetInstance().GetIconSettings().GetCustomDirectory();
			}
			bool flag6 = !Directory.Exists(result);
			if (flag6)
			{
				try
				{
					// If the chosen directory cannot be created, the icon cache directory is used
					// instead, without checking that it exists.
					Directory.CreateDirectory(result);
				}
				catch (Exception)
				{
					result = AppPaths.IconCacheDirectory;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ApplyStyleToPaths(IEnumerable<string> path, string style, string styleName = null)
		{
			Dictionary<IconPathKind, List<string>> dictionary = null;
			// Fails when classification fails or produces no groups; nothing is applied in either
			// case.
			bool flag = !PathClassifier.TryClassify(path, ref dictionary);
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				bool flag2 = DictHelper.IsNullOrEmpty<IconPathKind, List<string>>(dictionary);
				if (flag2)
				{
					result = false;
				}
				else
				{
					result = ApplyStyleToGroups(dictionary, style, styleName);
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool ApplyStyleToGroups(Dictionary<IconPathKind, List<string>> groups, string style, string styleName = null)
		{
			FolderIconOptions options = new FolderIconOptions();
			options.style = style;
			options.styleName = styleName;
			// A style ending in ".ico" or containing "default" is treated as an icon path;
			// anything else must parse as an HTML color such as "#FF0000" or "Red".
			options.isPath = (options.style.EndsWith(".ico") || options.style.Contains("default"));
			options.color = default(Color?);
			bool isPath = options.isPath;
			if (!isPath)
			{
				try
				{
					options.color = new Color?(ColorTranslator.FromHtml(options.style));
				}
				catch (Exception ex)
				{
					MessageCenter.AddLog(options.style + " 不是正确的颜色格式: " + ex.Message);
					// A bad color is logged and stops the call before any task has started.
					return false;
				}
			}
			// The folder and drive tasks share this options object, so its fields must all be set
			// before they start.
			options.folderPaths = DictHelper.GetValueOrDefault<IconPathKind, List<string>>(groups, IconPathKind.Folder, null);
			List<string> list = DictHelper.GetValueOrDefault<IconPathKind, List<string>>(groups, IconPathKind.File, null);
			options.drivePaths = DictHelper.GetValueOrDefault<IconPathKind, List<string>>(groups, IconPathKind.Drive, null);
			List<Task<bool>> list2 = new List<Task<bool>>();
			bool flag = options.folderPaths != null;
			if (flag)
			{
				// The folder task runs while the file paths are still being checked.
				Task<bool> item = Task.Factory.StartNew<bool>(new Func<bool>(options.RunFolderStyleTask));
				list2.Add(item);
			}
			bool flag2 = list != null;
			if (flag2)
			{
				// If files were given but none pass the check, the method returns false once any
				// folder work already started has finished.
				FileStyleCheckResult checkResult = FileStyleChecker.Check(list);
				bool flag3 = checkResult.IsValid();
				if (flag3)
				{
					FilePathsJob filePathsJob = new FilePathsJob();
					filePathsJob.Options = options;
					filePathsJob.refreshThumbnailCache = false;
					List<FileTypeItem> unregisteredItems = checkResult.GetUnregisteredItems();
					// Unregistered file types are registered before styling, and the thumbnail
					// cache is cleared for their distinct names; whether that clear reports
					// success decides if the file task later shows a message.
					if (unregisteredItems.Count > 0)
					{
						ExplorerHelper.Prepare(null, true);
						FileTypeRegistry.SetAutoRegister(true);
						FileTypeRegistry.RegisterFileTypes(unregisteredItems);
						// The selector delegate is created on first use and reused by later calls.
						IEnumerable<string> itemNames = unregisteredItems.Select(ItemNameSelector.NameSelectorCache ?? (ItemNameSelector.NameSelectorCache = new Func<FileTypeItem, string>(ItemNameSelector.Instance.GetItemName))).Distinct();
						filePathsJob.refreshThumbnailCache = ThumbnailCache.ClearFor(itemNames.ToArray());
					}
					List<string> skippedPaths = checkResult.GetSkippedPaths();
					if (skippedPaths.Count > 0)
					{
						MessageCenter.AddLog(StringResources.SkippedFilesMessage + string.Join(Environment.NewLine, skippedPaths));
					}
					// Only paths that passed the check are styled; skipped paths were logged
					// above.
					filePathsJob.newFilePaths = checkResult.GetFilePaths();
					Task<bool> item2 = Task.Factory.StartNew<bool>(new Func<bool>(filePathsJob.RunNewFileStyleTask));
					list2.Add(item2);
				}
				else
				{
					if (checkResult.GetInvalidPaths()?.Count > 0)
					{
						MessageCenter.AddLog(StringResources.NoValidFilesMessage);
					}
					Task.WaitAll(list2.ToArray());
					return false;
				}
			}
			bool flag4 = options.drivePaths != null;
			if (flag4)
			{
				// Drives are prepared on the calling thread before their task starts.
				ExplorerHelper.PrepareDrives(options.drivePaths);
				Task<bool> item3 = Task.Factory.StartNew<bool>(new Func<bool>(options.RunDriveStyleTask));
				list2.Add(item3);
			}
			Task[] array = list2.ToArray();
			// Blocks until every started task finishes; the tasks' own results do not change the
			// returned value.
			Task.WaitAll(array);
			// Other paths are reported only after all styling work has finished.
			List<string> list3 = DictHelper.GetValueOrDefault<IconPathKind, List<string>>(groups, IconPathKind.Other, null);
			bool flag5 = list3 !=
				null && list3.Count > 0;
			if (flag5)
			{
				string arg = StringResources.OtherPathsPrefix + string.Join(Environment.NewLine, list3);
				CmdPrinter.PrintError(StringResources.UnsupportedPathsMessage + arg);
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool RemoveFolderIcons(IEnumerable<string> path)
		{
			// Unlike styling, removal applies no check to the file group, and all three groups run
			// in parallel.
			FolderPathsJob job = new FolderPathsJob();
			Dictionary<IconPathKind, List<string>> dictionary = null;
			bool flag = !PathClassifier.TryClassify(path, ref dictionary);
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				job.folderPaths = DictHelper.GetValueOrDefault<IconPathKind, List<string>>(dictionary, IconPathKind.Folder, null);
				job.filePaths = DictHelper.GetValueOrDefault<IconPathKind, List<string>>(dictionary, IconPathKind.File, null);
				job.drivePaths = DictHelper.GetValueOrDefault<IconPathKind, List<string>>(dictionary, IconPathKind.Drive, null);
				List<Task<bool>> list4 = new List<Task<bool>>();
				bool flag2 = job.folderPaths != null;
				if (flag2)
				{
					Task<bool> item = Task.Factory.StartNew<bool>(new Func<bool>(job.RunFolderCleanup));
					list4.Add(item);
				}
				bool flag3 = job.filePaths != null;
				if (flag3)
				{
					Task<bool> item2 = Task.Factory.StartNew<bool>(new Func<bool>(job.RunFileCleanup));
					list4.Add(item2);
				}
				bool flag4 = job.drivePaths != null;
				if (flag4)
				{
					ExplorerHelper.PrepareDrives(job.drivePaths);
					Task<bool> item3 = Task.Factory.StartNew<bool>(new Func<bool>(job.RunDriveCleanup));
					list4.Add(item3);
				}
				Task[] array = list4.ToArray();
				Task.WaitAll(array);
				List<string> list5 = DictHelper.GetValueOrDefault<IconPathKind, List<string>>(dictionary, IconPathKind.Other, null);
				bool flag5 = list5 != null &&
					list5.Count > 0;
				if (flag5)
				{
					// Unsupported paths are logged here rather than printed as errors.
					MessageCenter.AddLog(StringResources.RemoveUnsupportedPaths + string.Join(Environment.NewLine, list5));
				}
				result = true;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ProcessPathsWithMode(IEnumerable<string> paths, ProcessMode mode, string styleName = null)
		{
			List<string> list = paths.ToList<string>();
			// Single-character entries are turned into roots, so "C" becomes "C\".
			for (int i = 0; i < list.Count; i++)
			{
				bool flag = list[i].Length == 1;
				if (flag)
				{
					list[i] += "\\";
				}
			}
			// Default resets the paths; any other mode needs its registration first, which is done
			// only once.
			bool flag2 = mode == ProcessMode.Default;
			if (flag2)
			{
				DesktopIniWriter.ResetPaths(list);
			}
			else
			{
				bool flag3 = !ModeRegistration.IsRegistered(mode);
				if (flag3)
				{
					ExplorerHelper.Prepare(null, true);
					bool flag4 = ModeRegistration.Register(mode, true);
					if (flag4)
					{
						CmdPrinter.PrintSuccess(StringResources.ModeRegistered);
						// Shell associations are refreshed only after a successful registration
						// and when the elevation state is 1.
						bool flag5 = ElevateApi.GetInstance().GetElevationState() == 1;
						if (flag5)
						{
							ShellAssociations.Refresh();
						}
					}
				}
				List<PathEntry> list2 = new List<PathEntry>();
				foreach (string text in list)
				{
					// Each path gets its own entry, all tagged with the same style name, which may
					// be null.
					PathEntry pathEntry = DesktopIniWriter.CreateEntry(text, mode);
					pathEntry.SetStyleName(styleName);
					list2.Add(pathEntry);
				}
				DesktopIniWriter.WriteEntries(list2);
			}
			// Change notification is sent for every path in both branches, and the method always
			// returns true.
			ShellNotifier.NotifyChanged(list);
			return true;
		}

		/// <summary>
		/// Carries one ApplyStyleToGroups call's style to its folder and drive tasks; color is set
		/// only when isPath is false, which is the only case where color.Value is read.
		/// </summary>
		private sealed class FolderIconOptions
		{
			public bool isPath;

			public List<string> folderPaths;

			public string style;

			public string styleName;

			public Color? color;

			public List<string> drivePaths;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool RunFolderStyleTask()
			{
				bool result = true;
				if (isPath)
				{
					result = DirHelper.ApplyIcon(folderPaths, style, styleName);
				}
				else
				{
					result = DirHelper.ApplyColor(folderPaths, color.Value, styleName);
				}
				// Folders are refreshed whether applying succeeded or not.
				DirHelper.RefreshFolders(folderPaths, 1000);
				return result;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool RunDriveStyleTask()
			{
				bool result = true;
				if (isPath)
				{
					result = DriveHelper.ApplyIcon(drivePaths, style);
				}
				else
				{
					result = DriveHelper.ApplyColor(drivePaths, color.Value);
				}
				DriveHelper.Refresh();
				return result;
			}
		}

		/// <summary>
		/// Carries the checked file paths and the options to the file task, plus whether a
		/// thumbnail cache clear should be announced.
		/// </summary>
		private sealed class FilePathsJob
		{
			public List<string> newFilePaths;

			public bool refreshThumbnailCache;

			public FolderIconOptions Options;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool RunNewFileStyleTask()
			{
				bool result = true;
				if (Options.isPath)
				{
					result = FileStyleHelper.ApplyIcon(newFilePaths, Options.style, Options.styleName);
				}
				else
				{
					result = FileStyleHelper.ApplyColor(newFilePaths, Options.color.Value, Options.styleName);
				}
				// The desktop is refreshed after applying, regardless of the result.
				ShellNotifier.RefreshDesktop();
				if (refreshThumbnailCache)
				{
					MessageCenter.ShowMessage(EditedMessageType.ThumbnailCacheCleared, "");
				}
				return result;
			}
		}

		/// <summary>
		/// Supplies the name selector for the thumbnail cache clear; its delegate is cached in a
		/// static field on first use.
		/// </summary>
		[Serializable]
		private sealed class ItemNameSelector
		{
			public static readonly ItemNameSelector Instance = new ItemNameSelector();

			public static Func<FileTypeItem, string> NameSelectorCache;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal string GetItemName(FileTypeItem item)
			{
				return item.GetName();
			}
		}

		/// <summary>
		/// Holds the classified groups for one RemoveFolderIcons call; each cleanup method reads
		/// only its own list, so the three can run concurrently.
		/// </summary>
		private sealed class FolderPathsJob
		{
			public List<string> folderPaths;

			public List<string> filePaths;

			public List<string> drivePaths;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool RunFolderCleanup()
			{
				return DirHelper.RemoveIcons(folderPaths);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool RunFileCleanup()
			{
				return FileStyleHelper.RemoveIcons(filePaths, true);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool RunDriveCleanup()
			{
				return DriveHelper.RemoveIcons(drivePaths, false);
			}
		}
	}
}
