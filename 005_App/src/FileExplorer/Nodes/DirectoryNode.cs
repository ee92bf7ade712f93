/*
 * Presents a file-system directory as a browsable shell node. It lists subdirectories and files as
 * child nodes, supplies the values and sort order for its columns, and handles renaming, deleting
 * and drag and drop. FullPath is the state every operation reads, and within this class only the
 * constructors and Rename write it. Children become DirectoryNode or FileItem objects in three
 * ways: from a disk listing (GetChildren), by name lookup (CreateChild), or from a tag byte
 * (ReadChild) that matches the one Write emits. For drag and drop, the drag and drop effect
 * methods pick the effect, HandleDrop copies the incoming paths here, and DeleteDataItems removes
 * the sources after a move.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using zr3ZjXTUhMG6UaR0MoJ;
using ComVariantInterop;
using DragDropEvents;
using FileSystem;
using Interop.Visibility;
using MenuDrawing;
using Messages;
using NativeInterop;
using Nodes2;
using ObjectEvents;
using OleAutomation;
using Overlays.Catalog;
using ResourceStrings;
using Shell.Modes;
using ShellEvents;
using ShellIntegration;
using ShellItems;
using ShellMenus2;
using StateEvents;
using SystemFolderNodes;
using TreeEvents;
using WindowEvents;
using ColumnHeader = ColumnModel.ColumnHeader;

namespace FileExplorer.Nodes
{
	using NativeMethods = NativeInterop.NativeMethods;

	public class DirectoryNode : AutomationHost
	{
		/// <summary>
		/// Absolute directory path. Disk calls, the parsing name, the status text, ToString and
		/// Write all use it.
		/// </summary>
		internal string FullPath;

		/// <summary>
		/// Last path segment. For a drive root it is a label such as "Data (C:)", and it stays
		/// empty if the drive is not ready.
		/// </summary>
		internal string Name;

		/// <summary>
		/// Shared by every instance and filled once by the static constructor. GetColumns hands out
		/// this same array, so any change to it affects all nodes.
		/// </summary>
		private static ColumnHeader[] columns;

		/// <summary>
		/// "C:\Work\Docs" gives Name "Docs". For "C:\" GetFileName is empty, so the volume label
		/// and the drive name with its backslash trimmed are used instead, giving "Data (C:)".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DirectoryNode(string path)
		{
			FullPath = path;
			Name = Path.GetFileName(path);
			if (string.IsNullOrEmpty(Name))
			{
				DriveInfo driveInfo = new DriveInfo(FullPath);
				if (driveInfo.IsReady)
				{
					Name = driveInfo.VolumeLabel + ' ' + '(' + driveInfo.Name.Trim('\\') + ')';
				}
			}
		}

		/// <summary>
		/// Only combines the two strings and never touches the disk, so the name is kept as given.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DirectoryNode(string parentPath, string name)
		{
			FullPath = Path.Combine(parentPath, name);
			Name = name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetDisplayName(DisplayMode mode)
		{
			// The full path comes back only when ForParsing is set without InFolder.
			// ForParsing|InFolder, or no ForParsing, yields Name.
			if ((mode & DisplayMode.InFolder) == 0 && (mode & DisplayMode.ForParsing) != 0)
			{
				return FullPath;
			}
			return GetName();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ExportFileDrop(ChildrenEventArgs args)
		{
			// An empty selection leaves the data request untouched.
			if (args.Children.Length == 0)
			{
				return;
			}
			string[] array = new string[args.Children.Length];
			// Each child fills the slot with its own index. Any child that is not a DirectoryNode
			// is cast to FileItem, so it must be one.
			for (int i = 0; i < args.Children.Length; i++)
			{
				if (args.Children[i] is DirectoryNode)
				{
					DirectoryNode directoryNode = args.Children[i] as DirectoryNode;
					array[i] = directoryNode.FullPath;
				}
				else
				{
					FileItem fileItem = args.Children[i] as FileItem;
					array[i] = fileItem.FilePath;
				}
			}
			// FileDrop carries a string[] of absolute paths, which is the same shape HandleDrop
			// reads back.
			args.GetRequest().SetData(DataFormats.FileDrop, (object)array);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void WriteNodeInfo(StateChangedEventArgs args)
		{
			args.SetChangeKind(StateFlags.Path);
			args.SetStatusText(FullPath);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return FullPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Rename(ItemEventArgs args)
		{
			// The parent stays and only the last segment changes: "C:\A\Old" renamed to "New"
			// moves to "C:\A\New". The fields are updated only after Move succeeds, and any
			// exception returns false with them unchanged.
			try
			{
				string path = Path.Combine(Path.GetDirectoryName(FullPath), args.ItemPath());
				Directory.Move(FullPath, path);
				FullPath = path;
				Name = args.ItemPath();
				return true;
			}
			catch
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool ConfirmDeleteItems(MenuDrawEventArgs args)
		{
			// Each FileItem or DirectoryNode is confirmed with its own Yes/No dialog, and other
			// item types are skipped. The result is true whatever the answers, and delete
			// exceptions are not caught here.
			foreach (ShellExtension2 item in args.Children)
			{
				if (item is FileItem)
				{
					FileItem fileItem = item as FileItem;
					if (MessageBox.Show(StringLookup.GetString(38076) + fileItem.FilePath + StringLookup.GetString(38118), StringLookup.GetString(38126), MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						File.Delete(fileItem.FilePath);
						fileItem.OpenItem();
					}
					continue;
				}
				if (item is DirectoryNode)
				{
					DirectoryNode directoryNode = item as DirectoryNode;
					if (MessageBox.Show(StringLookup.GetString(38158) + directoryNode.FullPath + StringLookup.GetString(38118), StringLookup.GetString(38126), MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						// Recursive, so the whole tree under the path is removed.
						Directory.Delete(directoryNode.FullPath, recursive: true);
						directoryNode.OpenItem();
					}
				}
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool ExistsOnDisk()
		{
			return Directory.Exists(FullPath);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static DirectoryNode()
		{
			ColumnHeader column1 = new ColumnHeader(StringLookup.GetString(37188));
			column1.SetIdentifier(new Guid(StringLookup.GetString(38204)));
			column1.SetOrder(10);
			ColumnHeader column2 = new ColumnHeader(StringLookup.GetString(38280));
			column2.SetIdentifier(new Guid(StringLookup.GetString(38204)));
			column2.SetOrder(12);
			ColumnHeader column3 = new ColumnHeader(StringLookup.GetString(38292));
			column3.SetIdentifier(new Guid(StringLookup.GetString(38204)));
			column3.SetOrder(4);
			ColumnHeader column4 = new ColumnHeader(StringLookup.GetString(38304));
			column4.SetIdentifier(new Guid(StringLookup.GetString(38204)));
			column4.SetOrder(14);
			columns = new ColumnHeader[4] { column1, column2, column3, column4 };
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int[] GetSupportedColumns()
		{
			// Index 1 is left out. TryGetColumnValue likewise answers only for 0, 2 and 3.
			return new int[3] { 0, 2, 3 };
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int[] GetDefaultColumns()
		{
			return new int[2] { 2, 3 };
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int[] GetSortableColumns()
		{
			// CompareItems orders only by index 0 and 3, so sorting on index 2 treats every pair
			// of directories as equal.
			return new int[3] { 0, 2, 3 };
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ItemFlags GetAttributes(ItemFlags flags)
		{
			// These base flags are set on every call.
			ItemFlags result = ItemFlags.StorageAncestor | ItemFlags.FileSystemAncestor | ItemFlags.Folder | ItemFlags.FileSystem;
			// Subdirectories are enumerated only when the caller asks for HasSubfolder. An empty
			// directory leaves the bit clear, and any GetDirectories exception propagates.
			if ((flags & ItemFlags.HasSubfolder) != 0 && Directory.GetDirectories(FullPath).Length != 0)
			{
				result |= ItemFlags.HasSubfolder;
			}
			// The capability flags are added whatever the requested flags were.
			result = result | ItemFlags.CanRename | ItemFlags.CanDelete | ItemFlags.CanLink | ItemFlags.CanCopy | ItemFlags.CanMove | ItemFlags.DropTarget;
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ColumnHeader[] GetColumns()
		{
			return columns;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetFullPath()
		{
			return FullPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool TryGetColumnValue(ref ComVariant value, ColumnHeader column)
		{
			if (column.Index == 0)
			{
				value.SetString(Name);
				return true;
			}
			if (column.Index == 2)
			{
				// The path goes through NativeMethods.NormalizePath rather than being returned
				// raw.
				value.SetString(NativeMethods.NormalizePath(FullPath));
				return true;
			}
			if (column.Index == 3)
			{
				DateTime lastWriteTime = File.GetLastWriteTime(FullPath);
				// If the variant already holds a BSTR, the time is written as text. Otherwise it
				// is written as a date value.
				if (value.VarType == VarEnum.VT_BSTR)
				{
					value.SetString(lastWriteTime.ToLocalTime().ToString());
				}
				else
				{
					value.SetDateWithTimeZone(lastWriteTime, true);
				}
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ShellExtension2 CreateChild(WindowEventArgs args)
		{
			// A cancelled request yields a FileItem without checking the disk. Otherwise a file
			// match wins over a directory, and a name matching neither gives null.
			if (args.GetIsCancelled())
			{
				return new FileItem(FullPath, args.DisplayName);
			}
			if (File.Exists(Path.Combine(FullPath, args.DisplayName)))
			{
				return new FileItem(FullPath, args.DisplayName);
			}
			if (Directory.Exists(Path.Combine(FullPath, args.DisplayName)))
			{
				return new DirectoryNode(FullPath, args.DisplayName);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Write(BinaryWriter writer)
		{
			// Tag 1 is the directory tag that ReadChild checks. The string that follows is
			// length-prefixed by BinaryWriter.
			writer.Write((byte)1);
			writer.Write(FullPath);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IEnumerable GetChildren(ObjectEventArgs args)
		{
			// The capacity of 20 is only the starting size. Folders come before files, and with
			// neither visibility bit set the list is empty.
			ArrayList arrayList = new ArrayList(20);
			if ((args.GetSource() & ItemVisibility.Folders) != 0)
			{
				string[] directories = Directory.GetDirectories(FullPath);
				foreach (string directory in directories)
				{
					arrayList.Add(new DirectoryNode(directory));
				}
			}
			if ((args.GetSource() & ItemVisibility.NonFolders) != 0)
			{
				string[] files = Directory.GetFiles(FullPath);
				foreach (string file in files)
				{
					arrayList.Add(new FileItem(file));
				}
			}
			return arrayList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ShellExtension2 ReadChild(BinaryReader reader)
		{
			byte b = reader.ReadByte();
			string text = reader.ReadString();
			// When text is absolute, Path.Combine returns it unchanged, so the full path written
			// by Write reads back as itself: ("C:\A", "C:\A\B") gives "C:\A\B".
			string path = Path.Combine(FullPath, text);
			// Tag 0 gives a file and tag 1 a directory. Any other tag returns null, and the string
			// has already been consumed.
			if (b == 0)
			{
				return new FileItem(path);
			}
			if (b == 1)
			{
				return new DirectoryNode(path);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetName()
		{
			return Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int CompareItems(ShellExtension2 item, ColumnHeader column)
		{
			// Against a FileItem this node sorts first. A FolderItemNode or SystemFolderNode sorts
			// before this node, and any other non-directory type gets -1.
			if (item is FileItem)
			{
				return -1;
			}
			if (item is FolderItemNode)
			{
				return 1;
			}
			if (item is SystemFolderNode)
			{
				return 1;
			}
			DirectoryNode other = item as DirectoryNode;
			if (other == null)
			{
				return -1;
			}
			if (column.Index == 0)
			{
				// String.CompareTo is culture-sensitive, not ordinal.
				return Name.CompareTo(other.Name);
			}
			if (column.Index == 3)
			{
				// Both times are read from disk on every comparison.
				DateTime lastWriteTime = Directory.GetLastWriteTime(FullPath);
				DateTime lastWriteTime2 = Directory.GetLastWriteTime(other.FullPath);
				return lastWriteTime.CompareTo(lastWriteTime2);
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override FindFileData GetItemInfo()
		{
			// A snapshot taken at the time of the call. For a drive root, FileName is the display
			// label, not a disk name.
			DirectoryInfo directoryInfo = new DirectoryInfo(FullPath);
			FindFileData findFileData = new FindFileData
			{
				FileName = Name,
				Attributes = directoryInfo.Attributes
			};
			findFileData.SetCreationTime(directoryInfo.CreationTime);
			findFileData.SetLastAccessTime(directoryInfo.LastAccessTime);
			findFileData.SetLastWriteTime(directoryInfo.LastWriteTime);
			return findFileData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void DeleteDataItems(DragDropArgs args)
		{
			// Sources are deleted only for a pending move. In every case the view refreshes
			// afterwards.
			if (args.Data.HasPendingEffect() && args.Data.IsMoveOperation())
			{
				foreach (ShellExtension2 item in args.Data.Children)
				{
					if (item is FileItem)
					{
						FileItem fileItem = item as FileItem;
						File.Delete(fileItem.FilePath);
						fileItem.OpenItem();
					}
					else if (item is DirectoryNode)
					{
						DirectoryNode directoryNode = item as DirectoryNode;
						Directory.Delete(directoryNode.FullPath, recursive: true);
						directoryNode.OpenItem();
					}
				}
			}
			Refresh();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetDragEffect(DragDropArgs args)
		{
			// Both bits set give Link: X=12 is Link, X=4 is Move, and X=8 or 0 is Copy.
			// SetDropEffect uses the same mapping.
			if ((args.GetX() & 8) != 0 && (args.GetX() & 4) != 0)
			{
				args.Effect = DragDropEffects.Link;
			}
			else if ((args.GetX() & 4) != 0)
			{
				args.Effect = DragDropEffects.Move;
			}
			else
			{
				args.Effect = DragDropEffects.Copy;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetDropEffect(DragDropArgs args)
		{
			if ((args.GetX() & 8) != 0 && (args.GetX() & 4) != 0)
			{
				args.Effect = DragDropEffects.Link;
			}
			else if ((args.GetX() & 4) != 0)
			{
				args.Effect = DragDropEffects.Move;
			}
			else
			{
				args.Effect = DragDropEffects.Copy;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CopyDirectory(string sourcePath, string targetPath)
		{
			// File.Copy does not overwrite, so an existing target file throws. An exception stops
			// the copy partway, and the entries already copied stay in place.
			Directory.CreateDirectory(targetPath);
			DirectoryInfo directoryInfo = new DirectoryInfo(sourcePath);
			FileSystemInfo[] fileSystemInfos = directoryInfo.GetFileSystemInfos();
			foreach (FileSystemInfo fileSystemInfo in fileSystemInfos)
			{
				string path = Path.Combine(targetPath, fileSystemInfo.Name);
				if (fileSystemInfo is FileInfo)
				{
					File.Copy(fileSystemInfo.FullName, path);
				}
				else
				{
					Directory.CreateDirectory(path);
					CopyDirectory(fileSystemInfo.FullName, path);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void HandleDrop(DragDropArgs args)
		{
			// Each dropped path is copied here under its own name. Sources are never removed by
			// this method, and the view refreshes after each item.
			if (args.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] array = args.Data.GetData(DataFormats.FileDrop) as string[];
				if (array != null)
				{
					string[] array2 = array;
					foreach (string source in array2)
					{
						string fileName = Path.GetFileName(source);
						string text = Path.Combine(FullPath, fileName);
						// GetAttributes sits outside the try blocks, so a missing source throws
						// out of HandleDrop.
						if ((File.GetAttributes(source) & FileAttributes.Directory) != 0)
						{
							// A failed copy turns the drop into a copy, so the drag source keeps
							// its originals.
							try
							{
								CopyDirectory(source, text);
							}
							catch
							{
								args.Effect = DragDropEffects.Copy;
							}
						}
						else
						{
							try
							{
								File.Copy(source, text);
							}
							catch
							{
								args.Effect = DragDropEffects.Copy;
							}
						}
						args.Data.SetPerformedEffect(args.Effect);
						if (args.Data.GetPreferredEffect() == DragDropEffects.Move)
						{
							// The logical effect is set only when the source preferred Move, after
							// a failed copy may have forced Copy.
							args.Data.SetLogicalEffect(args.Effect);
						}
						Refresh();
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool OpenFile(MenuDrawEventArgs args)
		{
			// Only a single FileItem selection is launched, through the shell with a verb from the
			// resource strings. Anything else returns true with no action.
			if (args.Children.Length == 1)
			{
				FileItem fileItem = args.Children[0] as FileItem;
				if (fileItem != null)
				{
					ProcessStartInfo startInfo = new ProcessStartInfo(fileItem.FilePath)
					{
						UseShellExecute = true,
						Verb = StringLookup.GetString(1058)
					};
					System.Diagnostics.Process.Start(startInfo);
				}
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool HandleDefaultAction(MenuDrawEventArgs args)
		{
			return base.HandleDefaultAction(args);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ReceiveItems(MessageEventArgs args)
		{
			// The overlay is chosen by this directory's path.
			OverlayIconCatalog.ApplyOverlayByName(args, FullPath);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ShowMenu(NodeEventArgs args)
		{
			ContextMenuLauncher.VisitNode(args);
		}
	}
}
