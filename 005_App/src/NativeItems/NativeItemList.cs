/*
 * Wraps a native menu handle and keeps managed NativeMenuItem objects in a HandleRegistry keyed by
 * command id. A root list creates the registry from a base id, and sub-lists built from a parent
 * share that same registry across the whole menu tree. Adding an item appends or inserts it
 * natively with the registry's next id, then registers the wrapper. Lookups check the registry
 * first; on a miss they build an unregistered wrapper from the native menu. Removal reads the
 * item's id and sub-menu before deleting it, then destroys any sub-menu.
 */
using System;
using System.Runtime.InteropServices;
using App.NativeMenus;
using HandleTable;
using Interop;
using FileSystemStructs;
using MenuFlags;

namespace NativeItems
{
    using NativeMethods = Interop.NativeMethods;

    public class NativeItemList
    {
        internal IntPtr Handle;
        internal NativeItemList ParentList;
        internal HandleRegistry ItemInfo;

        public int GetCount()
        {
            return NativeMethods.GetMenuItemCount(Handle);
        }

        /// <summary>
        /// Shares the parent's registry object instead of creating one; a null parent throws here
        /// when ItemInfo is read.
        /// </summary>
        internal NativeItemList(IntPtr handle, NativeItemList parent)
        {
            Handle = handle;
            ParentList = parent;
            ItemInfo = parent.ItemInfo;
        }

        /// <summary>
        /// Root constructor: with baseId 100, the first item appended gets command id 100.
        /// </summary>
        internal NativeItemList(IntPtr handle, int baseId)
        {
            Handle = handle;
            ItemInfo = new HandleRegistry();
            ItemInfo.BaseId = baseId;
            ItemInfo.NextId = baseId;
            ItemInfo.Handle = handle;
        }

        public NativeMenuItem GetItem(int index)
        {
            if (ItemInfo == null)
            {
                return null;
            }

            int count = GetCount();

            if (index >= 0 && index < count)
            {
                // An id missing from the registry gets a fresh wrapper that is not registered, so
                // repeated calls return different objects.
                NativeMenuItem menuItem = ItemInfo.FindEntry(NativeMethods.GetMenuItemID(Handle, index));
                if (menuItem == null)
                {
                    menuItem = new NativeMenuItem(this, null, null, null, NativeMethods.GetMenuItemID(Handle, index));
                }
                return menuItem;
            }

            return null;
        }

        public NativeMenuItem FindItemById(int id)
        {
            if (ItemInfo == null)
            {
                return null;
            }

            NativeMenuItem menuItem = ItemInfo.FindEntry(id);
            if (menuItem == null)
            {
                int count = GetCount();
                // On a registry miss, each position is scanned for a matching command id, and a
                // match returns an unregistered wrapper. If no position matches, the result is
                // null.
                for (int position = 0; position < count; position++)
                {
                    MenuItemInfo info = default(MenuItemInfo);
                    info.cbSize = (uint)Marshal.SizeOf<MenuItemInfo>(info);
                    info.fMask = 2u;
                    NativeMethods.GetMenuItemInfo(Handle, (uint)position, 1, ref info);
                    if ((int)info.wID == id)
                    {
                        menuItem = new NativeMenuItem(this, null, null, null, id);
                        break;
                    }
                }
            }

            return menuItem;
        }

        public void RemoveItem(int index)
        {
            int itemCount = GetCount();
            if (index >= 0 && index < itemCount)
            {
                // The sub-menu handle and id are read before RemoveMenu, because after removal
                // this index points at the next item or is out of range.
                IntPtr menuItemHandle = NativeMethods.GetSubMenu(Handle, index);
                ItemInfo.RemoveEntry(NativeMethods.GetMenuItemID(Handle, index));
                NativeMethods.RemoveMenu(Handle, index, 1024);
                if (menuItemHandle != IntPtr.Zero)
                {
                    NativeMethods.DestroyMenu(menuItemHandle);
                }
            }
        }

        public NativeMenuItem AddItem(string menuCommand)
        {
            return AddItemWithColumns(menuCommand, menuCommand, menuCommand);
        }

        public NativeMenuItem AddItemWithColumns(string menuCommand, string subMenuMatch, string iconName)
        {
            GetCount();

            // The text is copied to unmanaged memory for the native call and freed right after it
            // returns.
            IntPtr hMenu = Marshal.StringToCoTaskMemAuto(menuCommand);
            NativeMethods.AppendMenu(Handle, 0, (IntPtr)ItemInfo.NextId, hMenu);

            Marshal.FreeCoTaskMem(hMenu);

            // The wrapper takes the same NextId that was passed to AppendMenu, which links the
            // managed item to the native entry.
            NativeMenuItem menuItem = new NativeMenuItem(this, menuCommand, subMenuMatch, iconName, ItemInfo.NextId);
            ItemInfo.AddEntry(menuItem);
            return menuItem;
        }

        public NativeMenuItem InsertItem(string menuCommand, int index)
        {
            return InsertItemWithColumns(menuCommand, menuCommand, menuCommand, index);
        }

        public NativeMenuItem InsertItemWithColumns(string menuCommand, string subMenuMatch, string iconName, int index)
        {
            int cmdCount = GetCount();
            // Inserting at the end is treated as an append. Otherwise only positions 0 to count-1
            // insert, and any other index returns null.
            if (cmdCount == index)
            {
                return AddItemWithColumns(menuCommand, subMenuMatch, iconName);
            }

            if (index >= 0 && index <= cmdCount)
            {
                NativeMethods.InsertMenu(Handle, index, ItemFlags.ByPosition, ItemInfo.NextId, menuCommand);
                NativeMenuItem menuItem = new NativeMenuItem(this, menuCommand, subMenuMatch, iconName, ItemInfo.NextId);
                ItemInfo.AddEntry(menuItem);
                return menuItem;
            }

            return null;
        }

        public void Clear()
        {
            // Walks backwards so a removal never shifts positions still to be visited; with three
            // items it removes 2, then 1, then 0.
            for (int index = GetCount() - 1; index >= 0; index--)
            {
                IntPtr menuItemHandle = NativeMethods.GetSubMenu(Handle, index);
                ItemInfo.RemoveEntry(NativeMethods.GetMenuItemID(Handle, index));
                NativeMethods.RemoveMenu(Handle, index, 1024);
                if (menuItemHandle != IntPtr.Zero)
                {
                    NativeMethods.DestroyMenu(menuItemHandle);
                }
            }
        }
    }
}
