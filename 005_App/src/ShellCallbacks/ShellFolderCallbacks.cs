/*
 * Maps the IStreamBuffer interface onto overridable hooks. Each explicit interface method forwards
 * to a virtual method whose base version returns 0 or an empty string, so a subclass changes
 * behavior by overriding GetItemAttributes, GetColumnText or CompareColumns. Item pointers are
 * resolved to extensions through the AutomationHost given to the constructor, which also takes a
 * ColumnHeader exposed by Options().
 */
using System;
using ColumnModel;
using ShortcutStructs;
using CategoryInfoFlags;
using CategorySortFlags;
using Shell.Buffers;
using ShellIntegration;
using zr3ZjXTUhMG6UaR0MoJ;

namespace ShellCallbacks
{
    public class ShellFolderCallbacks : IStreamBuffer
    {
        internal AutomationHost callbackSource;
        internal ColumnHeader options;

        public AutomationHost Source()
        {
            return callbackSource;
        }

        public ColumnHeader Options()
        {
            return options;
        }

        /// <summary>
        /// Keeps code outside the class from creating an instance without a source and columns.
        /// </summary>
        private ShellFolderCallbacks()
        {
        }

        protected internal ShellFolderCallbacks(AutomationHost source, ColumnHeader columns)
        {
            callbackSource = source;
            options = columns;
        }

        int IStreamBuffer.Write(IntPtr message, uint value)
        {
            // Writes a resource-table string into the caller's buffer at message, passing value
            // through, and always reports 0.
            Interop.NativeMethods.WriteUnicodeString(ResourceStrings.StringLookup.GetString(36472), message, value);
            return 0;
        }

        public virtual int GetItemAttributes(ShellExtension2 extension)
        {
            return 0;
        }

        /// <summary>
        /// Precondition: items has at least count entries and results points to unmanaged memory
        /// for at least count ints, one result per item.
        /// </summary>
        unsafe int IStreamBuffer.WriteRange(int count, IntPtr[] items, IntPtr results)
        {
            int* attributes = (int*)results.ToPointer();

            for (int index = 0; index < count; index++)
            {
                ShellExtension2 extension = callbackSource.FindExtension(items[index]);

                // Items the host cannot resolve get attribute value 0 instead of calling the hook.
                if (null != extension)
                {
                    attributes[index] = GetItemAttributes(extension);
                }
                else
                {
                    attributes[index] = 0;
                }
            }

            return 0;
        }

        public virtual string GetColumnText(int column)
        {
            return string.Empty;
        }

        /// <summary>
        /// Every column is reported as normal text, with its content taken from GetColumnText.
        /// </summary>
        int IStreamBuffer.Seek(int column, ref ShellDetails details)
        {
            details.Format = ColumnFormat.TEXT_NORMAL;
            details.Text = GetColumnText(column);
            return 0;
        }

        public virtual int CompareColumns(int first, int second)
        {
            return 0;
        }

        /// <summary>
        /// The request argument is not used; the result is whatever CompareColumns returns for the
        /// two values.
        /// </summary>
        int IStreamBuffer.Copy(ShellItemRequest request, int first, int second)
        {
            return CompareColumns(first, second);
        }
    }
}
