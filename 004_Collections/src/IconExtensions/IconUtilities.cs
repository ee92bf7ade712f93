/*
 * Turns bitmaps, image files and icons into saved icon files, loads icon files from paths, streams
 * or Windows PE modules, and picks entries out of a loaded icon file by width. Loading tries the
 * ICO format first, then PE, then a fallback format. PE modules are mapped as data, and their
 * group-icon resources are listed through a native callback that writes into one shared static
 * list under a lock. The selection helpers reduce each width to the entry with the largest
 * PixelFormat value and fall back to the file's own Icon when nothing matches. A bitmap-converter
 * interface and a flags enum are also declared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Linq;
using IconExtensions;
using IconFormats;

namespace IconExtensions
{
    public static class IconUtilities
    {
        /// <summary>
        /// Filled by EnumResourceNameCallback during enumeration; shared by all callers, so it is
        /// only touched inside the lock in GetResourceName.
        /// </summary>
        private static List<string> resourceNames;

        /// <summary>
        /// Wraps the bitmap in a new one-entry IconFile with an empty name and writes it to
        /// fileName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveBitmapAsIcon(this Bitmap bitmap, string fileName)
        {
            var iconFile = new IconFile("");
            iconFile.Add(bitmap);
            iconFile.Save(fileName);
        }

        /// <summary>
        /// Loads the image through Image.FromFile and saves it as a single-entry icon, the same way
        /// SaveBitmapAsIcon does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveImageFileAsIcon(this string imageFileName, string fileName)
        {
            var iconFile = new IconFile("");
            iconFile.Add(Image.FromFile(imageFileName) as Bitmap);
            iconFile.Save(fileName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveIconAsIcon(this Icon icon, string fileName)
        {
            var iconFile = new IconFile("");
            iconFile.Add(icon.ToBitmap());
            iconFile.Save(fileName);
        }

        /// <summary>
        /// Builds a recolored copy of the source with the same name. An entry is kept only when its
        /// bitmap is at most 512 wide and the bitmap's PixelFormat equals the entry's own reported
        /// format; every other entry is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IconFile ConvertIconColor(IconFile source, Color color)
        {
            var result = new IconFile(source.Name);
            foreach (IconEntry entry in source)
            {
                var bitmap = entry.Icon.ToBitmap();
                if (bitmap.Width <= 512 && bitmap.Width <= 512 &&
                    bitmap.PixelFormat == entry.GetPixelFormat())
                {
                    result.Add(BitmapRecolorer.Recolor(bitmap, color));
                }
            }
            // A one-entry source whose only entry was filtered out is recolored anyway, so the
            // result is not empty. A multi-entry source can still yield an empty result.
            if (source.GetCount() == 1 && result.GetCount() == 0)
            {
                result.Add(BitmapRecolorer.Recolor(source.GetEntry(0).Icon.ToBitmap(), color));
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IconFile LoadIconFile(string fileName)
        {
            var iconFile = new IconFile("");
            iconFile.Load(fileName);
            return iconFile;
        }

        /// <summary>
        /// Native callback for EnumResourceNames. Integer resource IDs are stored as the pointer's
        /// numeric text, and string names are read as Unicode. Returning true keeps the enumeration
        /// going.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool EnumResourceNameCallback(IntPtr module, IntPtr type, IntPtr name, IntPtr parameter)
        {
            if (NativeLibrary.IsIntResource(name))
            {
                resourceNames.Add(name.ToString());
            }
            else
            {
                resourceNames.Add(Marshal.PtrToStringUni(name));
            }
            return true;
        }

        /// <summary>
        /// Returns the name of the index-th resource of type 14 (the Win32 group-icon type), in
        /// enumeration order, or null when enumeration fails or the index is out of range. The sign
        /// of index is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetResourceName(IntPtr module, int index, bool prefixNumeric = true)
        {
            List<string> names;
            // The callback can only write to the static list, so the reset, enumeration and copy
            // must all happen under one lock. That stops concurrent callers from mixing their
            // names.
            lock (typeof(PEFormat))
            {
                resourceNames = new List<string>();
                if (!NativeLibrary.EnumResourceNames(module, (IntPtr)14,
                        new NativeLibrary.EnumNameCallback(EnumResourceNameCallback), IntPtr.Zero))
                {
                    return null;
                }
                names = new List<string>(resourceNames);
            }
            index = Math.Abs(index);
            if ((index >= 0) && (index < names.Count))
            {
                string prefix = "";
                string name = names[index];
                // Numeric names get a prefix only when prefixNumeric is set. Text names are
                // returned unchanged.
                if (Int32.TryParse(name, out _) && prefixNumeric)
                {
                    prefix = EncodedStrings.Get(1902);
                }
                return prefix + name;
            }
            return null;
        }

        /// <summary>
        /// A non-negative index counts positions in the enumerated group-icon names, so 2 means the
        /// third name. A negative index is used directly as a resource ID, so -101 looks up ID 101.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IconFile LoadIconFromLibrary(string fileName, int index)
        {
            var module = NativeLibrary.LoadLibraryEx(fileName, IntPtr.Zero, LoadLibraryFlags.LoadAsDataFile);
            if (module != IntPtr.Zero)
            {
                try
                {
                    var resource = IntPtr.Zero;
                    if (index >= 0)
                    {
                        var resourceName = GetResourceName(module, index);
                        resource = ResourceLookup.FindResourceByName(module, (IntPtr)14L, resourceName, 0);
                    }
                    else
                    {
                        index = Math.Abs(index);
                        resource = NativeLibrary.FindResource(module, index, (IntPtr)14L);
                    }
                    if (resource == IntPtr.Zero)
                    {
                        return null;
                    }
                    // The module is freed in the finally block only after LoadIconGroup returns,
                    // so the group must be read in full within this call.
                    return IconResourceReader.LoadIconGroup(
                        String.Format(EncodedStrings.Get(1908), fileName, index), resource, module);
                }
                finally
                {
                    NativeLibrary.FreeLibrary(module);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first icon the stream yields, or null. The stream is always closed, whatever
        /// the outcome, so the caller must not use it afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IconFile LoadIconFromStream(Stream stream, int index)
        {
            try
            {
                IIconFormat format = new IcoFormat();
                // When the ICO format recognises the stream but it holds no icons, null is
                // returned and the PE and fallback formats are not tried.
                if (format.IsRecognizedFormat(stream))
                {
                    IconCollection icons = format.Load(stream);
                    if (icons.Count > 0)
                    {
                        return icons[0];
                    }
                }
                else
                {
                    if (((IIconFormat) new PEFormat())
                        .IsRecognizedFormat(stream))
                    {
                        IconCollection libraryIcons = ((IIconFormat) new PEFormat()).Load(stream);
                        if (libraryIcons.Count > 0)
                        {
                            return libraryIcons[0];
                        }
                    }

                    format = new FallbackIconFormat();
                    if (format.IsRecognizedFormat(stream))
                    {
                        IconCollection fallbackIcons = format.Load(stream);
                        if (fallbackIcons.Count > 0)
                        {
                            return fallbackIcons[0];
                        }
                    }
                }
            }
            finally
            {
                stream?.Close();
            }
            return null;
        }

        /// <summary>
        /// Prefers the 48-wide entry, then the 32-wide entry, each chosen by GroupEntriesByWidth.
        /// If neither width exists it falls back to iconFile.Icon. A null file gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Icon GetStandardIcon(this IconFile iconFile)
        {
            if (iconFile == null)
            {
                return null;
            }
            var width = 48;
            var entries = GroupEntriesByWidth(iconFile);
            Icon icon = null;
            if (entries.ContainsKey(width))
            {
                icon = entries[width].Icon;
            }
            if (icon == null)
            {
                width = 32;
                if (entries.ContainsKey(width))
                {
                    icon = entries[width].Icon;
                }
            }
            if (icon == null)
            {
                icon = iconFile.Icon;
            }
            return icon;
        }

        /// <summary>
        /// A file with exactly one entry returns that entry whatever its width. Otherwise it
        /// returns the matching-width entry with the largest PixelFormat value, keeping the first
        /// on ties, or null when no width matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Icon GetIconByWidth(this IconFile iconFile, int width)
        {
            if (iconFile == null)
            {
                return null;
            }
            if (iconFile.GetCount() == 1)
            {
                return iconFile.GetEntry(0).Icon;
            }
            IconEntry best = null;
            foreach (IconEntry entry in iconFile)
            {
                if (entry.Size.Width == width)
                {
                    if (best == null || entry.GetPixelFormat() > best.GetPixelFormat())
                    {
                        best = entry;
                    }
                }
            }
            if (best == null)
            {
                return null;
            }
            return best.Icon;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetStandardBitmap(this IconFile iconFile)
        {
            var icon = GetStandardIcon(iconFile);
            return icon?.ToBitmap();
        }

        /// <summary>
        /// When no entry matches the width, it falls back to the file's Icon converted to a bitmap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetBitmapOrFallback(this IconFile iconFile, int width)
        {
            var bitmap = GetBitmapByWidth(iconFile, width);
            if (bitmap == null)
            {
                bitmap = iconFile.Icon.ToBitmap();
            }
            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetBitmapByWidth(this IconFile iconFile, int width)
        {
            var icon = GetIconByWidth(iconFile, width);
            return icon?.ToBitmap();
        }

        /// <summary>
        /// Maps each width to one entry. A later entry replaces the stored one only when its
        /// PixelFormat value is strictly larger. For example, two 32-wide entries with equal
        /// formats keep the first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<int, IconEntry> GroupEntriesByWidth(this IconFile iconFile)
        {
            var entries = new Dictionary<int, IconEntry>();
            foreach (IconEntry entry in iconFile)
            {
                var width = entry.Size.Width;
                if (entries.Keys.Contains(width))
                {
                    if (entry.GetPixelFormat() > entries[width].GetPixelFormat())
                    {
                        entries[width] = entry;
                    }
                }
                else
                {
                    entries.Add(width, entry);
                }
            }
            return entries;
        }

        /// <summary>
        /// Loads the whole collection from the expanded path and returns the entry at the absolute
        /// value of index. It returns null for a missing file or an out-of-range position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IconFile GetIconFromCollection(string fileName, int index)
        {
            fileName = PathHelper.ExpandPath(fileName);
            if (!File.Exists(fileName))
            {
                return null;
            }
            var position = Math.Abs(index);
            var icons = new IconCollection();
            icons.Load(fileName);
            var count = icons.Count;
            if (count > 0 && position < count)
            {
                return icons[position];
            }
            return null;
        }

        /// <summary>
        /// Opens the expanded path and tries ICO, then PE, then the fallback format. Only the PE
        /// path uses index; the others return their first icon.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IconFile OpenIconFile(string fileName, int index)
        {
            fileName = PathHelper.ExpandPath(fileName);
            if (!File.Exists(fileName))
            {
                return null;
            }
            // Read access with FileShare.ReadWrite lets other opens of the same file, such as the
            // library load below, proceed while this stream is held.
            FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                IIconFormat format = new IcoFormat();
                if (format.IsRecognizedFormat(stream))
                {
                    IconCollection icons = format.Load(stream);
                    if (icons.Count > 0)
                    {
                        return icons[0];
                    }
                }
                else
                {
                    if ((new PEFormat()).IsRecognizedFormat(stream))
                    {
                        // PE files are read again by path through LoadLibraryEx rather than
                        // through this stream. The stream is still closed by the finally block.
                        return LoadIconFromLibrary(fileName, index);
                    }
                    format = new FallbackIconFormat();
                    if (format.IsRecognizedFormat(stream))
                    {
                        IconCollection fallbackIcons = format.Load(stream);
                        if (fallbackIcons.Count > 0)
                        {
                            return fallbackIcons[0];
                        }
                    }
                }
            }
            finally
            {
                stream?.Close();
            }
            return null;
        }
    }
}

namespace BitmapConversion
{
    /// <summary>
    /// Converts a bitmap to the requested pixel format and returns the converted bitmap.
    /// </summary>
    [Author("Doe, Jane")]
    public interface IBitmapConverter
    {
        Bitmap ConvertPixelFormat(Bitmap bitmap, System.Drawing.Imaging.PixelFormat pixelFormat);
    }
}

namespace IconFormats
{
    /// <summary>
    /// Flags over a ushort. None is the empty combination, with no bits set.
    /// </summary>
    [Author("Doe, Jane")]
    [Flags]
    internal enum IconFlags : ushort
    {
        None = 0,
    }
}
