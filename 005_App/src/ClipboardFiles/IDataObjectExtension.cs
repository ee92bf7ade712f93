/*
 * Reads the list of file paths from a COM data object that offers the shell's dropped-files
 * format. Each name is queried through the native drag-query call, and the storage medium is
 * released in every case.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace ClipboardFiles;

public static class IDataObjectExtension
{
    /// <summary>
    /// Standard clipboard format number for a dropped file list.
    /// </summary>
    private const short CfHDrop = 15;
    private const int MaxPath = 260;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<string> GetDroppedFilePaths(this IDataObject dataObject)
    {
        var format = new FORMATETC {
            cfFormat = CfHDrop,
            ptd = IntPtr.Zero,
            dwAspect = DVASPECT.DVASPECT_CONTENT,
            lindex = -1,
            tymed = TYMED.TYMED_HGLOBAL
        };

        var medium = new STGMEDIUM();

        dataObject.GetData(ref format, out medium);

        var paths = new List<string>();

        try
        {
            var handle = medium.unionmember;

            // A null handle still passes through the finally block, so the medium is released
            // before the exception leaves.
            if (handle == IntPtr.Zero)
            {
                throw new ArgumentException();
            }
            else
            {
                // Passing 0xFFFFFFFF as the index asks for the number of files instead of a name.
                var count = NativeShell.DragQueryFile(handle, 0xffffffff, null, 0);

                for (var index = 0U; index < count; ++index)
                {
                    StringBuilder buffer = new(MaxPath);

                    // A zero return means no characters were copied, so that entry is skipped
                    // rather than added as an empty string.
                    if (NativeShell.DragQueryFile(handle, index, buffer, (uint)buffer.Capacity) is not 0)
                    {
                        paths.Add(buffer.ToString());
                    }
                }
            }
        }
        finally
        {
            NativeClipboard.ReleaseStgMedium(ref medium);
        }

        return paths;
    }
}
