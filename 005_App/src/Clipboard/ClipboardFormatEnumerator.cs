using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Interop.DataTransfer;

namespace Clipboard
{
    /// <summary>
    /// Lists the formats of a data object to the shell, each as global memory content.
    /// </summary>
    public class ClipboardFormatEnumerator : IEnumFormatEtc
    {
        private readonly string[] formats;
        private int position;

        public ClipboardFormatEnumerator(IDataObject data)
        {
            formats = data.GetFormats() ?? new string[0];
        }

        private ClipboardFormatEnumerator(string[] formats, int position)
        {
            this.formats = formats;
            this.position = position;
        }

        public int Next(int count, FormatSpec[] result, IntPtr fetched)
        {
            int done = 0;
            while (done < count && position < formats.Length)
            {
                FormatSpec format = default(FormatSpec);
                format.FormatId = (ushort)DataFormats.GetFormat(formats[position]).Id;
                format.Aspect = 1;
                format.Index = -1;
                format.Medium = 1;
                result[done] = format;
                done++;
                position++;
            }
            if (fetched != IntPtr.Zero)
                Marshal.WriteInt32(fetched, done);
            return done == count ? 0 : 1;
        }

        public int Skip(int count)
        {
            position += count;
            return position <= formats.Length ? 0 : 1;
        }

        public int Reset()
        {
            position = 0;
            return 0;
        }

        public int Clone(out IEnumFormatEtc clone)
        {
            clone = new ClipboardFormatEnumerator(formats, position);
            return 0;
        }
    }
}
