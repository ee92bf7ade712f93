/*
 * Holds an ordered list of item ids and turns it into text and back. ToHexString writes each id as
 * its size and then its bytes, using looked-up format strings. Parse reads a four-digit base-16
 * size followed by that many two-digit bytes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace IdListCodec
{
    public sealed class IdList
    {
        /// <summary>
        /// Stored as passed, not copied, so later changes to the caller's list show through
        /// GetItems.
        /// </summary>
        readonly List<ItemIds.ItemId> items;

        IdList(List<ItemIds.ItemId> itemList)
        {
            items = itemList;
        }

        internal static IdList FromItems(List<ItemIds.ItemId> itemList)
        {
            return new IdList(itemList);
        }

        public string ToHexString()
        {
            // Reserves four characters per size plus two per byte; for example, a 3-byte id
            // reserves 10.
            StringBuilder builder = new(items.Sum(id => id.GetSize() * 2 + 4));

            string sizeFormat = ResourceStrings.StringLookup.GetString(23616);

            foreach (var id in items)
            {
                builder.AppendFormat(sizeFormat, (short)id.GetSize());

                foreach (var b in id.GetBytes())
                {
                    builder.AppendFormat(ResourceStrings.StringLookup.GetString(23632), b);
                }
            }

            return builder.ToString();
        }

        public static IdList Parse(string text)
        {
            List<ItemIds.ItemId> parsed = [];

            for (int j = 0; j < text.Length;)
            {
                // Example: "0002AB01" gives size 2 here, then bytes 0xAB and 0x01 below; text
                // ending mid-record makes Substring throw.
                short size = Convert.ToInt16(text.Substring(j, 4), 16);

                byte[] bytes = new byte[size];

                j += 4;

                for (int m = 0; m < size; m++)
                {
                    bytes[m] = Convert.ToByte(text.Substring(j, 2), 16);
                    j += 2;
                }

                parsed.Add(ItemIds.ItemId.FromBytes(bytes));
            }

            return new IdList(parsed);
        }

        public bool HasSameItems(IdList other)
        {
            if (other == null || other.items == null || other.items.Count != items.Count)
            {
                return false;
            }

            // Compares pairs by position with ItemId.Equals, so the same ids in another order do
            // not match.
            return !items.Where((item, i) => !item.Equals(other.items[i])).Any();
        }

        public ReadOnlyCollection<ItemIds.ItemId> GetItems()
        {
            return items.AsReadOnly();
        }
    }
}
