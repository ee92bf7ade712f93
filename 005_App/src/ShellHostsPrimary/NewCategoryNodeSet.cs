/*
 * Defines two shell roots that differ only by GUID and share RootShellItem behaviour, and
 * FolderItemNode, a folder item built from one ItemNode category. A root lists its children from
 * the CacheService cache and resolves a stored child from a single byte, which is the byte
 * FolderItemNode writes as its category index. FolderItemNode registers itself with CacheService
 * in InitializeItem and unregisters in AttachChildren. It lists folder contents through
 * CacheService.BuildListing and round-trips those children as a type byte plus a string. Column
 * layouts are static arrays built once in the static constructors from StringLookup texts.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

using ColumnModel;
using ComVariantInterop;
using FileExplorer.Nodes;
using CyneBex.Common;
using ShellItemIcons;
using Interop.Visibility;
using MenuDrawing;
using Nodes2;
using ObjectEvents;
using ResourceStrings;
using RootItems;
using Shell.Modes;
using ShellIntegration;
using ShellMenus2;
using SizeEvents;
using StateEvents;
using SystemFolderNodes;
using zr3ZjXTUhMG6UaR0MoJ;

namespace ShellHostsPrimary
{
    /// <summary>
    /// Only the GUID sets this apart from SecondShellHost; all behaviour is inherited from
    /// RootShellItem.
    /// </summary>
    [Guid("7AE6DE87-9988-4B40-9C89-3D166C9841D3")]
    public class FirstShellHost : RootShellItem
    {
        
    }
}

namespace ShellHostsSecondary
{
    [Guid("7AE6DE87-9999-4B40-9C89-3D166C9841D3")]
    public class SecondShellHost : RootShellItem
    {
    }
}

namespace StubTypes
{
    public class StubBase
    {
    }
}

namespace RootItems
{
    public class RootShellItem : AutomationHost
    {
        /// <summary>
        /// Two columns shared by every root instance; only the first gets an identifier and an
        /// order (10).
        /// </summary>
        internal static ColumnHeader[] ChildNodes;

        static RootShellItem()
        {
            ColumnHeader firstColumn = new ColumnHeader(StringLookup.GetString(38360));
            firstColumn.SetIdentifier(new Guid(StringLookup.GetString(38204)));
            firstColumn.SetOrder(10);
            ColumnHeader lastColumn = new ColumnHeader(StringLookup.GetString(38396));
            ChildNodes = new ColumnHeader[] 
            { 
                firstColumn,
                lastColumn
            };
        }

        public override ItemFlags GetItemFlags(ItemFlags flags)
        {
            // The incoming flags are ignored, so every call returns the same fixed set.
            return ItemFlags.Browsable | ItemFlags.FileSystemAncestor | ItemFlags.Folder | ItemFlags.FileSystem | ItemFlags.HasSubfolder;
        }

        public override ColumnHeader[] GetChildren()
        {
            return ChildNodes;
        }

        public override IEnumerable EnumerateChildren(ObjectEventArgs operation)
        {
            // Children come straight from the CacheService cache, whatever the operation asks for.
            return CacheService.GetCachedItems();
        }

        public override ShellExtension2 DeserializeItem(BinaryReader reader)
        {
            // Reads exactly one byte, the form FolderItemNode.SerializeItem writes, and looks it
            // up among cached items instead of constructing a new one.
            return CacheService.FindCachedItem(reader.ReadByte());
        }

        public override void InitializeIcon()
        {
            SetIcon(IconKind.Icon);
        }
    }
}

namespace ShellItems
{
    internal class FolderItemNode : AutomationHost
    {
        /// <summary>
        /// Assigned on each SetIconHandles call; it is null until then and stays null when no icon
        /// is found.
        /// </summary>
        Icon icon;

        internal ItemNode ShellFolder;

        /// <summary>
        /// Empty array returned by both the sort and the group lookups, so neither offers any
        /// column.
        /// </summary>
        readonly int[] DataSet;

        readonly int index;

        readonly string displayName;

        internal static ColumnHeader[] DefaultChildren;

        static FolderItemNode()
        {
            ColumnHeader firstColumn = new ColumnHeader(StringLookup.GetString(38360));
            DefaultChildren = new ColumnHeader[] { firstColumn };
        }

        /// <summary>
        /// Name and index are captured once here; the display name, tooltip and CompareItems use
        /// these copies rather than asking the category again.
        /// </summary>
        internal FolderItemNode(ItemNode category)
        {
            DataSet = new int[0];
            ShellFolder = category;
            displayName = category.GetName();
            index = category.GetIndex();
        }

        public override void SetIconHandles(SizeChangedEventArgs item)
        {
            icon = ShellIcon.GetIcon(ShellFolder);
            // Without an icon, both handles are left untouched.
            if (icon == null)
                return;

            int width = item.GetWidth();
            int height = item.GetHeight();

            // The current handle is square using the height, and the large handle is square using
            // the width. With width 48 and height 16 this gives a 16x16 and a 48x48 icon. The shell
            // owns the handles, so they are made by GetHicon and no Icon frees them.
            item.SetCurrentHandle(ResizeIcon(icon, new Size(height, height)).ToBitmap().GetHicon());
            item.SetPreviousHandle(ResizeIcon(icon, new Size(width, width)).ToBitmap().GetHicon());
        }

        /// <summary>
        /// Saving and reloading through a stream lets the Icon(Stream, Size) constructor pick the
        /// image closest to the requested size; the stream is disposed once the new Icon is built.
        /// </summary>
        public static Icon ResizeIcon(Icon icon, Size size)
        {
            using (var ms = new MemoryStream())
            {
                icon.Save(ms);
                ms.Position = 0;
                return new Icon(ms, size);
            }
        }

        public override void WriteShellData(StateChangedEventArgs item)
        {
            item.SetChangeKind(StateFlags.Path);
            // The path is the category's icon file path, and the error code is 0, unlike
            // SystemFolderNode, which reports 38.
            item.SetStatusText(ShellIcon.GetIconFilePath(ShellFolder));
            item.SetErrorCode(0);
        }

        public override int[] GetSortColumnIndices()
        {
            return DataSet;
        }

        public override int[] GetGroupColumnIndices()
        {
            return DataSet;
        }
        
        /// <summary>
        /// Column 0 fills the variant with the display name, column 1 returns true without setting
        /// a value, and any other index returns false.
        /// </summary>
        public override bool GetChildVisibility(ref ComVariant item, ColumnHeader column)
        {
            if (column.Index == 0)
            {
                item.SetString(displayName);
                return true;
            }
            if (column.Index == 1)
                return true;
            return false;
        }
        
        public override ColumnHeader[] GetChildren()
        {
            // Reuses SystemFolderNode's five-column layout rather than DefaultChildren.
            return SystemFolderNode.ChildEntries;
        }
        /// <summary>
        /// Get display name of category.
        /// </summary>
        public override string GetDisplayName()
        {
            return displayName;
        }
        #region IComparableTreeNode Members
        
        public override string ToString()
        {
            return displayName;
        }

        public override bool HasChildren()
        {
            return true;
        }

        #endregion

        public override int[] GetColumnIndices()
        {
            // Returns a new array on every call, holding columns 0, 2, 3 and 4 and skipping 1.
            return new[] { 0, 2, 3, 4 };
        }

        public override ItemFlags GetItemFlags(ItemFlags flags)
        {
            return ItemFlags.Folder | ItemFlags.HasSubfolder;
        }

        public override string GetInfoTip()
        {
            return displayName;
        }

        public override void SerializeItem(BinaryWriter writer)
        {
            // The cast keeps only the low 8 bits, so indices 0 to 255 round-trip and an index of
            // 256 would be written as 0.
            writer.Write((byte)ShellFolder.GetIndex());
        }
        
        public override IEnumerable EnumerateChildren(ObjectEventArgs operation)
        {
            var childNodes = new ArrayList(20);
            // Only requests with the Folders bit get a listing; any other request returns the
            // empty list.
            if ((operation.GetSource() & ItemVisibility.Folders) != 0)
            {
                return CacheService.BuildListing(ShellFolder);
            }
            return childNodes;
        }

        public override ShellExtension2 DeserializeItem(BinaryReader reader)
        {
            // The layout is a type byte, then a string. The string is consumed even when the type
            // is unknown and null is returned, and type 2 matches what
            // SystemFolderNode.SerializeItem writes.
            int type = reader.ReadByte();
            string data = reader.ReadString();
            switch (type)
            {
                case 0: 
                    return new FileItem(data);
                case 1:
                    return new DirectoryNode(data);
                case 2:
                    return new SystemFolderNode(data);
                default: 
                    return null;
            }
        }

        #region IComparer<SolutionNode> Members
                
        /// <summary>
        /// Column 0 orders by the captured category index, so 3 against 5 gives a negative result,
        /// and every other column compares equal. For column 0, node must be a FolderItemNode,
        /// because the as-cast yields null otherwise.
        /// </summary>
        public override int CompareItems(ShellExtension2 node, ColumnHeader column)
        {
            FolderItemNode categoryNode = node as FolderItemNode;
            if (column.Index == 0)
                return index.CompareTo(categoryNode.index);
            
            return 0;
        }

        #endregion

        public override bool OpenChildItem(MenuDrawEventArgs selection)
        {
            // Only a single selected FileItem is opened, through the shell's open verb; other
            // selections do nothing, and true is returned in every case.
            if (selection.Children.Length == 1
                && selection.Children[0] is FileItem node)
            {
                Process.Start(new ProcessStartInfo(node.FilePath) { UseShellExecute = true, Verb = "open" });
            }
            return true;
        }

        public override void ApplyOverlay(NodeEventArgs action)
        {
            ContextMenuLauncher.VisitNode(action);
        }

        public override void InitializeItem()
        {
            // Registers this instance with CacheService; AttachChildren removes it again.
            CacheService.AddActiveItem(this);
        }

        public override void AttachChildren()
        {
            CacheService.RemoveActiveItem(this);
        }
    }
}
