/*
 * Holds one file's descriptor in a sequential Unicode layout and can be filled from a FileEntry or
 * a FileDescriptorUnicode by copying each field in declaration order. The setters for attributes,
 * times and size also set a bit in DirtyFlags, so the flags record which values a caller changed.
 * The 0x4000 bit is read and written on its own as the initialized marker. Times are kept as raw
 * FileTime values and turned into local DateTime on read, and the size is split into high and low
 * 32-bit halves.
 */
using Win32Time;
using Files;
using Geometry3;
using ShellItemStructs;
using Interop.SizeRecords;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace FileSystem
{
    /// <summary>
    /// Field order and the Unicode charset fix the marshaled layout, so reordering fields changes
    /// what native code receives.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class FindFileData
    {
		/// <summary>
		/// Bits set so far: 4 attributes, 8 creation time, 0x10 last access, 0x20 last write, 0x40
		/// size, 0x4000 initialized.
		/// </summary>
		internal uint DirtyFlags;

		internal Guid ItemId;

		internal SizeRecord Identity;

		internal FileMetadata Metadata;

		internal uint AttributeBits;

		internal FileTime CreationTimeRaw;

		internal FileTime LastAccessTimeRaw;

		internal FileTime LastWriteTimeRaw;

		internal uint FileSizeHigh;

		internal uint FileSizeLow;

		/// <summary>
		/// Marshaled inline as a fixed buffer of 260 UTF-16 characters, which includes the
		/// terminating null.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		internal string FileNameBuffer;

		public FileAttributes Attributes
		{
			get
			{
				return (FileAttributes)AttributeBits;
			}
			set
			{
				DirtyFlags |= 4;
				AttributeBits = (uint)value;
			}
		}

		public DateTime GetCreationTime()
		{
			return DateTime.FromFileTime(CreationTimeRaw.ToInt64());
		}

		public void SetCreationTime(DateTime value)
		{
			DirtyFlags |= 8;
			CreationTimeRaw = FileTime.FromInt64(value.ToFileTime());
		}

		public DateTime GetLastWriteTime()
		{
			return DateTime.FromFileTime(LastWriteTimeRaw.ToInt64());
		}

		public void SetLastWriteTime(DateTime value)
		{
			DirtyFlags |= 0x20;
			LastWriteTimeRaw = FileTime.FromInt64(value.ToFileTime());
		}

		public DateTime GetLastAccessTime()
		{
			return DateTime.FromFileTime(LastAccessTimeRaw.ToInt64());
		}

		public void SetLastAccessTime(DateTime value)
		{
			DirtyFlags |= 0x10;
			LastAccessTimeRaw = FileTime.FromInt64(value.ToFileTime());
		}

		public long FileSize
		{
			get
			{
				// Example: high 1 and low 0x10 give 0x100000010, which is 4294967312 bytes.
				return (long)(((ulong)FileSizeHigh << 32) | FileSizeLow);
			}
			set
			{
				DirtyFlags |= 0x40;
				// The cast keeps the low 32 bits, and the shift below supplies the upper 32.
				FileSizeLow = (uint)value;
				FileSizeHigh = (uint)(value >> 32);
			}
		}

		public string FileName
		{
			get
			{
				return FileNameBuffer;
			}
			set
			{
				FileNameBuffer = value;
			}
		}

		public bool GetIsInitialized()
		{
			return (DirtyFlags & 0x4000) != 0;
		}

		public void SetIsInitialized(bool value)
		{
			if (value)
			{
				DirtyFlags |= 0x4000u;
			}
			else
			{
				DirtyFlags &= ~0x4000u;
			}
		}

		public FindFileData()
		{
			ItemId = Guid.Empty;
			// A new instance starts with only the initialized bit set, so no value counts as
			// changed yet.
			DirtyFlags = 0x4000u;
		}

		/// <summary>
		/// The entry's Attributes become the dirty flags and its Length the attribute bits, and
		/// Count and Size become the high and low size halves.
		/// </summary>
		internal FindFileData(ref FileEntry entry)
		{
			ItemId = Guid.Empty;
			DirtyFlags = entry.Attributes;
			ItemId = entry.Identifier;
			Identity.Width = entry.Descriptor.Width;
			Identity.Height = entry.Descriptor.Height;
			Metadata.X = entry.Origin.X;
			Metadata.Y = entry.Origin.Y;
			AttributeBits = entry.Length;
			CreationTimeRaw = entry.Left;
			LastAccessTimeRaw = entry.Top;
			LastWriteTimeRaw = entry.Right;
			FileSizeHigh = entry.Count;
			FileSizeLow = entry.Size;
			FileNameBuffer = entry.FileName;
		}

		/// <summary>
		/// Copies the descriptor as it is, so its flags become DirtyFlags without change.
		/// </summary>
		internal FindFileData(ref FileDescriptorUnicode descriptor)
		{
			ItemId = Guid.Empty;
			DirtyFlags = descriptor.Flags;
			ItemId = descriptor.ClassId;
			Identity.Width = descriptor.Size.Width;
			Identity.Height = descriptor.Size.Height;
			Metadata.X = descriptor.Point.X;
			Metadata.Y = descriptor.Point.Y;
			AttributeBits = descriptor.FileAttributes;
			CreationTimeRaw = descriptor.CreationTime;
			LastAccessTimeRaw = descriptor.LastAccessTime;
			LastWriteTimeRaw = descriptor.LastWriteTime;
			FileSizeHigh = descriptor.FileSizeHigh;
			FileSizeLow = descriptor.FileSizeLow;
			FileNameBuffer = descriptor.FileName;
		}
	}
}
