using System;
using System.IO;
using System.Runtime.InteropServices;
using StorageStreamInterop;

namespace NativeInterop
{
    /// <summary>
    /// A read-only .NET stream over a COM stream; the COM stream is released on close.
    /// </summary>
    internal class ComHandle : Stream
    {
        private IComStream stream;

        internal ComHandle(IntPtr comStream)
        {
            stream = (IComStream)Marshal.GetObjectForIUnknown(comStream);
            Marshal.Release(comStream);
        }

        public override bool CanRead => stream != null;

        public override bool CanSeek => stream != null;

        public override bool CanWrite => false;

        public override unsafe long Length
        {
            get
            {
                Shell.Formats.FormatEntry entry;
                stream.Stat(&entry, 1);
                return (long)entry.Size;
            }
        }

        public override long Position
        {
            get => Seek(0, SeekOrigin.Current);
            set => Seek(value, SeekOrigin.Begin);
        }

        public override unsafe int Read(byte[] buffer, int offset, int count)
        {
            uint read = 0;
            fixed (byte* target = &buffer[offset])
            {
                stream.Read((IntPtr)target, (uint)count, ref read);
            }
            return (int)read;
        }

        public override unsafe long Seek(long offset, SeekOrigin origin)
        {
            ulong position;
            stream.Seek(offset, (int)origin, &position);
            return (long)position;
        }

        public override void Flush()
        {
        }

        public override void SetLength(long value) => throw new NotSupportedException();

        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (stream != null)
            {
                Marshal.ReleaseComObject(stream);
                stream = null;
            }
            base.Dispose(disposing);
        }
    }
}
