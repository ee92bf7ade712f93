using System;
using System.IO;
using ComVariantInterop;
using FileSystem;
using Interop.Visibility;
using Messages;
using OleAutomation;
using Overlays.Catalog;
using Shell.Modes;
using ShellIntegration;
using ShellItems;
using StateEvents;
using SystemFolderNodes;
using ColumnHeader = ColumnModel.ColumnHeader;

namespace FileExplorer.Nodes
{
	using NativeMethods = NativeInterop.NativeMethods;

	/// <summary>
	/// A file shown in the folder: the leaf beside DirectoryNode, with the same columns (name,
	/// type, date) and the same item id (tag 0, then the full path).
	/// </summary>
	public class FileItem : ShellExtension2
	{
		internal string FilePath;

		internal string Name;

		public FileItem(string path)
		{
			FilePath = path;
			Name = Path.GetFileName(path);
		}

		public FileItem(string parentPath, string name)
		{
			FilePath = Path.Combine(parentPath, name);
			Name = name;
		}

		public override string ToString()
		{
			return FilePath;
		}

		public override void WriteItemData(BinaryWriter writer)
		{
			// Tag 0 marks a file for the readers in DirectoryNode, FolderItemNode and
			// SystemFolderNode.
			writer.Write((byte)0);
			writer.Write(FilePath);
		}

		public override string GetText()
		{
			return Name;
		}

		public override string GetItemName(DisplayMode mode)
		{
			if ((mode & DisplayMode.InFolder) == 0 && (mode & DisplayMode.ForParsing) != 0)
			{
				return FilePath;
			}
			return GetText();
		}

		public override void PrepareRequest(StateChangedEventArgs e)
		{
			// The system image list index of the file gives the icon of its type.
			e.SetChangeKind(StateFlags.ModuleFile);
			e.SetStatusText(FilePath);
		}

		public override ItemFlags FilterAttributes(ItemFlags flags)
		{
			return ItemFlags.FileSystem | ItemFlags.CanRename | ItemFlags.CanDelete | ItemFlags.CanLink | ItemFlags.CanCopy | ItemFlags.CanMove;
		}

		public override bool TryGetItemValue(ref ComVariant value, ColumnHeader column)
		{
			if (column.Index == 0)
			{
				value.SetString(Name);
				return true;
			}
			if (column.Index == 2)
			{
				value.SetString(NativeMethods.NormalizePath(FilePath));
				return true;
			}
			if (column.Index == 3)
			{
				DateTime lastWriteTime = File.GetLastWriteTime(FilePath);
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

		public override int CompareItems(ShellExtension2 item, ColumnHeader column)
		{
			// Files sort after folders, category nodes and system folder nodes.
			FileItem other = item as FileItem;
			if (other == null)
			{
				return 1;
			}
			if (column.Index == 0)
			{
				return Name.CompareTo(other.Name);
			}
			if (column.Index == 3)
			{
				return File.GetLastWriteTime(FilePath).CompareTo(File.GetLastWriteTime(other.FilePath));
			}
			return 0;
		}

		public override FindFileData GetContextMenuSource()
		{
			FileInfo fileInfo = new FileInfo(FilePath);
			FindFileData findFileData = new FindFileData
			{
				FileName = Name,
				Attributes = fileInfo.Attributes
			};
			findFileData.SetCreationTime(fileInfo.CreationTime);
			findFileData.SetLastAccessTime(fileInfo.LastAccessTime);
			findFileData.SetLastWriteTime(fileInfo.LastWriteTime);
			return findFileData;
		}

		public override Stream GetPreviewStream()
		{
			return File.OpenRead(FilePath);
		}

		public override void InitializeOptions(MessageEventArgs e)
		{
			base.InitializeOptions(e);
			OverlayIconCatalog.ApplyOverlayByName(e, FilePath);
		}
	}
}
