using System;
using System.Collections.Generic;
using App.NativeMenus;

namespace HandleTable
{
    /// <summary>
    /// The items of one native menu tree by command id: ids are handed out from BaseId upwards,
    /// one per added item.
    /// </summary>
    internal class HandleRegistry
    {
        private readonly Dictionary<int, NativeMenuItem> items = new Dictionary<int, NativeMenuItem>();

        internal int BaseId;

        internal int NextId;

        internal IntPtr Handle;

        internal IntPtr MenuHandle => Handle;

        /// <summary>
        /// Files the item under the next free id and moves that id on.
        /// </summary>
        internal void AddEntry(NativeMenuItem item)
        {
            items[NextId] = item;
            NextId++;
        }

        internal void RemoveEntry(int id) => items.Remove(id);

        internal NativeMenuItem FindEntry(int id)
        {
            NativeMenuItem item;
            return items.TryGetValue(id, out item) ? item : null;
        }

        internal NativeMenuItem GetItemById(int id) => FindEntry(id);

        /// <summary>
        /// The item at an offset from the first id, as the shell passes command offsets.
        /// </summary>
        internal NativeMenuItem GetItemByOffset(int offset) => FindEntry(BaseId + offset);

        /// <summary>
        /// The item a menu-select message names in the low word of its wParam.
        /// </summary>
        internal NativeMenuItem FindItem(IntPtr wParam) => FindEntry(wParam.ToInt32() & 0xFFFF);
    }
}
