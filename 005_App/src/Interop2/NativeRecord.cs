/*
 * Defines a sequentially laid out Unicode struct for native marshaling, holding a header, four
 * screen points, an inline text buffer, a kind and a color value.
 */
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Interop2
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]

    public partial struct NativeRecord
    {
        /// <summary>
        /// Field order sets the native offsets, so reordering fields breaks the layout.
        /// </summary>
        public NativeRecord.NativeHeader Header;
        public App.Native.Geometry.ScreenPoint FirstHandle;
        public App.Native.Geometry.ScreenPoint SecondHandle;
        public App.Native.Geometry.ScreenPoint ThirdHandle;
        public App.Native.Geometry.ScreenPoint FourthHandle;
        /// <summary>
        /// Marshals inline as 255 UTF-16 chars, including the terminating null, so at most 254
        /// characters survive.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string Text;
        public NativeRecord.RecordKind Kind;
        public ColorValues.ColorRef Options;
    }
}
