using System;
using System.Runtime.InteropServices;
using Interop.SizeRecords;
using Geometry3;

namespace Files
{
    /// <summary>
    /// Default sequential layout applies, so field order determines the native offsets and must not
    /// change.
    /// </summary>
    internal struct FileEntry
    {
        internal uint Attributes;
        internal Guid Identifier;
        internal SizeRecord Descriptor;
        internal FileMetadata Origin;
        internal uint Length;
        internal Win32Time.FileTime Left;
        internal Win32Time.FileTime Top;
        internal Win32Time.FileTime Right;
        internal uint Count;
        internal uint Size;
        /// <summary>
        /// The name is an inline buffer of 260 characters; a longer name does not fit, and the
        /// struct's size is fixed by this constant.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string FileName;
    }
}
