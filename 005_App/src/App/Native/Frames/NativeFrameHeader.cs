using System;

namespace App.Native.Frames
{
	/// <summary>
	/// Field order sets the native layout. The two IntPtr fields vary in width with bitness, which
	/// moves Icon and Tag.
	/// </summary>
	internal struct NativeFrameHeader
	{
		internal Int32 Width;
		internal Int32 Height;
		internal Int32 Depth;
		internal Int32 Stride;
		internal Int32 Layer;
		internal IntPtr Data;
		internal IntPtr Buffer;
		internal global::RectStructs.AttachOption Icon;
		internal IntPtr Tag;
	}
}
