/*
 * Enumerates the children of an item hierarchy in batches as native item-id pointers, using one
 * cursor that ReadItems, Advance, Reset and Clone share. The constructor turns FetchMode flags
 * into an ItemFilter. Each ReadItems call queries the children again, skips to the cursor and
 * takes up to the requested count. S_FALSE marks a batch shorter than asked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CyneBex.Common;
using CyneBex.Resources;
using I11R6if1fdFaMaxpbKV;
using IdListCodec;
using Interop.DisplayProviders;
using Interop.ModeFlags2;
using ItemHierarchyData;
using ItemIds;
using Logging;
using mraflFwgZYUmy20aBP7;
using ShellItemIds;
using VwMyrIF1g37fj78MkeN;

namespace ItemIdEnumeration
{
    class EnumIDObject : BindingResult
    {
        private const int S_FALSE = 1;

        private readonly IItemHierarchy hierarchy;
        private readonly ItemFilter filter;
        private uint position;
        private readonly FetchMode mode;

        public EnumIDObject(IItemHierarchy hierarchy, FetchMode mode, uint position)
        {
            this.hierarchy = hierarchy;
            this.position = position;
            this.mode = mode;

            // Starts empty; if neither Folders nor NonFolders is set, the filter stays 0.
            filter = 0;

            if (mode.HasFlag(FetchMode.Folders))
            {
                filter |= ItemFilter.Folders;
            }

            if (mode.HasFlag(FetchMode.NonFolders))
            {
                filter |= ItemFilter.Items;
            }
        }

        public int ReadItems(uint count, IntPtr buffer, out uint fetched)
        {
            var items = new List<IDisplayProvider>();

            try
            {
                // The children are fetched afresh on every call, and Skip/Take pick the window:
                // position 10 with count 5 returns children 10 to 14 and moves position to 15.
                items.AddRange(hierarchy.GetChildren(filter).Skip((int)position).Take((int)count));
                position += (uint)items.Count;
            }
            catch (Exception e)
            {
                // After a failure items stays empty, so with count > 0 the call takes the S_FALSE
                // path below.
                Logger.Error(string.Format(Strings.SHCoreServices_24, count, hierarchy.GetDisplayName(DisplayMode.Normal)), e);
            }

            if (!items.Any() && count > 0)
            {
                fetched = 0;
                return S_FALSE;
            }

            // Each item's GetFolder() result is wrapped in a one-element list and converted to a
            // native id pointer, and the pointers are written into buffer in order.
            IntPtr[] ids = items.Select(x => ShellNative.ToNativeItemIds(IdList.FromItems(new List<ItemId> { x.GetFolder() }))).ToArray();

            Marshal.Copy(ids, 0, buffer, ids.Length);

            fetched = (uint)items.Count;

            // A short batch returns S_FALSE: asking for 5 with 3 left gives fetched 3 and S_FALSE.
            if (fetched != count)
            {
                return S_FALSE;
            }

            return 0;
        }

        public int Advance(uint count)
        {
            // Moves the cursor without looking at how many children exist; a later ReadItems past
            // the end returns S_FALSE.
            position += count;
            return 0;
        }

        public int Reset()
        {
            position = 0;
            return 0;
        }

        public int Clone(out BindingResult clone)
        {
            // The clone starts at the current position and afterwards keeps its own cursor.
            clone = new EnumIDObject(hierarchy, mode, position);

            return 0;
        }
    }
}
