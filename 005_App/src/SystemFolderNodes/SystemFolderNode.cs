/*
 * Represents a system folder item that is either bound to an ItemNode or rebuilt from a stored
 * name, with a five-column layout that FolderItemNode also reuses. Its listing comes from
 * CacheService, which gets the parent FolderItemNode's category index together with this node's
 * own ShellFolder. It serializes as type tag 2 followed by its name, the tag that
 * FolderItemNode.DeserializeItem turns back into a SystemFolderNode.
 */
using System;
using System.IO;

using ColumnModel;
using ComVariantInterop;
using FileExplorer.Nodes;
using CyneBex.Common;
using Interop.Visibility;
using Nodes2;
using ObjectEvents;
using ResourceStrings;
using Shell.Modes;
using ShellIntegration;
using ShellItems;
using StateEvents;
using zr3ZjXTUhMG6UaR0MoJ;

namespace SystemFolderNodes
{
    internal class SystemFolderNode : AutomationHost
    {
        internal ItemNode ShellFolder;

        private string itemName;

        protected string displayName;

        internal static ColumnHeader[] ChildEntries;

        #region Constructors

        /// <summary>
        /// Built from an ItemNode, so itemName stays null and SerializeItem writes an empty string.
        /// </summary>
        public SystemFolderNode(ItemNode folder)
        {
            ShellFolder = folder;
        }

        /// <summary>
        /// Built from a stored name, so ShellFolder stays null.
        /// </summary>
        public SystemFolderNode(string name)
        {
            itemName = name;
        }

        /// <summary>
        /// Four columns share one identifier and carry orders 10, 12, 4 and 14; the last column has
        /// neither an identifier nor an order.
        /// </summary>
        static SystemFolderNode()
        {
            ColumnHeader firstColumn = new ColumnHeader(StringLookup.GetString(38360));
            firstColumn.SetIdentifier(new Guid(StringLookup.GetString(38204)));
            firstColumn.SetOrder(10);
            ColumnHeader secondColumn = new ColumnHeader(StringLookup.GetString(38368));
            secondColumn.SetIdentifier(new Guid(StringLookup.GetString(38204)));
            secondColumn.SetOrder(12);
            ColumnHeader thirdColumn = new ColumnHeader(StringLookup.GetString(38376));
            thirdColumn.SetIdentifier(new Guid(StringLookup.GetString(38204)));
            thirdColumn.SetOrder(4);
            ColumnHeader fourthColumn = new ColumnHeader(StringLookup.GetString(38384));
            fourthColumn.SetIdentifier(new Guid(StringLookup.GetString(38204)));
            fourthColumn.SetOrder(14);
            ColumnHeader lastColumn = new ColumnHeader(StringLookup.GetString(38396));
            ChildEntries = new ColumnHeader[]
            {
                firstColumn,
                secondColumn,
                thirdColumn,
                fourthColumn,
                lastColumn,
            };
        }

        #endregion

        public override void WriteShellData(StateChangedEventArgs item)
        {
            item.SetChangeKind(StateFlags.Path);
            // The status path is the system directory joined with a looked-up string, and the
            // error code is fixed at 38.
            item.SetStatusText(Path.Combine(Environment.SystemDirectory, StringLookup.GetString(38334)));
            item.SetErrorCode(38);
        }

        public override string GetDisplayName()
        {
            return displayName;
        }

        public override ItemFlags GetItemFlags(ItemFlags flags)
        {
            // Unlike RootShellItem, HasSubfolder is left out, and the incoming flags are ignored.
            return ItemFlags.Browsable | ItemFlags.FileSystemAncestor | ItemFlags.Folder | ItemFlags.FileSystem;
        }

        public override int[] GetColumnIndices()
        {
            return new int[] { 0, 2, 3, 4 };
        }

        public override int[] GetGroupColumnIndices()
        {
            // Grouping leaves out column 0, which both sorting and the column list include.
            return new int[] { 2, 3, 4 };
        }

        public override int[] GetSortColumnIndices()
        {
            return new int[] { 0, 2, 3, 4 };
        }

        public override ColumnHeader[] GetChildren()
        {
            return ChildEntries;
        }

        public override bool IsVisibleChild(ref ComVariant item, ColumnHeader column)
        {
            switch (column.Index)
            {
                // Column 4 is always visible, while every other column defers to the base class.
                case 4:
                    {
                        return true;
                    }
                default: return base.IsVisibleChild(ref item, column);
            }
        }

        public override void SerializeItem(System.IO.BinaryWriter writer)
        {
            writer.Write((byte)2);
            // Tag 2 lets FolderItemNode.DeserializeItem rebuild this node from the name. The
            // empty-string fallback is needed because BinaryWriter.Write(string) throws on null.
            writer.Write(itemName ?? string.Empty);
        }

        public override ShellExtension2 DeserializeItem(System.IO.BinaryReader reader)
        {
            // Only types 0 and 1 are rebuilt here. Type 2 and any other value return null after
            // the string has been consumed.
            byte type = reader.ReadByte();
            string data = reader.ReadString();
            switch (type)
            {
                case 0:
                    return new FileItem(data);
                case 1:
                    return new DirectoryNode(data);
                default:
                    return null;
            }
        }

        public override System.Collections.IEnumerable EnumerateChildren(ObjectEventArgs operation)
        {
            System.Collections.ArrayList childNodes = new System.Collections.ArrayList(20);
            if ((operation.GetSource() & ItemVisibility.Folders) != 0)
            {
                // Requests with the Folders bit pass the parent FolderItemNode's category index
                // and this node's ShellFolder to CacheService; other requests get an empty list.
                return CacheService.GetListingForMode(((GetParent() as FolderItemNode)?.ShellFolder).GetIndex(), ShellFolder);
            }
            return childNodes;
        }

        /// <summary>
        /// Actions that reach this node are ignored.
        /// </summary>
        public override void HandleAction(NodeEventArgs action)
        {

        }
    }
}
