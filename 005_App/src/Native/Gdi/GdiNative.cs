/*
 * Declares the GDI and user32 entry points used to create device-independent and compatible
 * bitmaps, manage memory device contexts, draw icons and text, and read pixel data back out of
 * bitmaps. Handles come back as raw nint values, so whoever creates a bitmap or DC owns it and
 * must free it with DeleteObject or DeleteDC. Several overloads bind the same export with
 * different shapes for the bitmap header argument.
 */
using System;
using System.Runtime.InteropServices;
using RectStructs;

namespace Native.Gdi;

public static class GdiNative
{
	/// <summary>
	/// The four CreateDIBSection overloads differ only in how the header reaches native code: a raw
	/// pointer, a ControlBlock value, or a PackedMetrics or EntryTable by reference. Each returns
	/// the bitmap handle and writes the pixel buffer address to bits.
	/// </summary>
	[DllImport("gdi32.dll", EntryPoint = "CreateDIBSection", SetLastError = true)]
	internal static extern nint CreateDIBSection(nint hdc, [In] nint bitmapInfo, uint usage, out nint bits, nint section, uint offset);

	[DllImport("gdi32.dll", EntryPoint = "CreateDIBSection", SetLastError = true)]
	internal static extern nint CreateDIBSection(nint hdc, [In] DeviceStateData.ControlBlock bitmapInfo, uint usage, out nint bits, nint section, uint offset);

	[DllImport("gdi32.dll", EntryPoint = "CreateDIBSection", SetLastError = true)]
	internal static extern nint CreateDIBSection(nint hdc, [In] ref PackedMetrics bitmapInfo, uint usage, out nint bits, nint section, uint offset);

	[DllImport("gdi32.dll", EntryPoint = "CreateDIBSection", SetLastError = true)]
	internal static extern nint CreateDIBSection(nint hdc, [In] ref EntryTableData.EntryTable bitmapInfo, uint usage, out nint bits, nint section, uint offset);

	[DllImport("gdi32.dll", EntryPoint = "CreateDIBitmap")]
	internal static extern nint CreateDIBitmap(nint hdc, [In] nint header, uint init, nint bits, [In] nint bitmapInfo, uint usage);

	[DllImport("gdi32.dll", EntryPoint = "CreateCompatibleBitmap")]
	internal static extern nint CreateCompatibleBitmap(nint hdc, int width, int height);

	[DllImport("gdi32.dll", EntryPoint = "CreateCompatibleDC", SetLastError = true)]
	internal static extern nint CreateCompatibleDC(nint hdc);

	[DllImport("user32.dll", EntryPoint = "ReleaseDC")]
	internal static extern bool ReleaseDC(nint hWnd, nint hdc);

	/// <summary>
	/// SaveDC returns a positive state number, or zero on failure; passing that number to RestoreDC
	/// undoes later changes such as object selections.
	/// </summary>
	[DllImport("gdi32.dll", EntryPoint = "SaveDC")]
	internal static extern int SaveDC(nint hdc);

	[DllImport("gdi32.dll", EntryPoint = "RestoreDC")]
	internal static extern bool RestoreDC(nint hdc, int savedDC);

	[DllImport("gdi32.dll", EntryPoint = "SetBkColor")]
	internal static extern uint SetBkColor(nint hdc, int color);

	[DllImport("gdi32.dll", EntryPoint = "ExtTextOutW")]
	internal static extern bool ExtTextOutW(nint hdc, int x, int y, uint options, [In] ref AttachOption rect, [MarshalAs(UnmanagedType.LPWStr)] string text, uint count, [In] int[] dx);

	[DllImport("gdi32.dll", EntryPoint = "DeleteObject", SetLastError = true)]
	public static extern bool DeleteObject([In] nint hObject);

	/// <summary>
	/// The return value is the object previously selected into the DC, which can be selected back
	/// before the DC is deleted.
	/// </summary>
	[DllImport("gdi32.dll", EntryPoint = "SelectObject", SetLastError = true)]
	internal static extern nint SelectObject([In] nint hdc, [In] nint hObject);

	[DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
	internal static extern bool DeleteDC([In] nint hdc);

	[DllImport("user32.dll", EntryPoint = "DrawIconEx", SetLastError = true)]
	internal static extern bool DrawIconEx(nint hdc, int x, int y, nint hIcon, int width, int height, int step, nint flickerFreeBrush, int flags);

	/// <summary>
	/// This overload copies scan lines into a managed byte array sized for lines times the row
	/// stride the header describes; the next overload takes bits by reference to an nint instead.
	/// </summary>
	[DllImport("gdi32.dll", EntryPoint = "GetDIBits")]
	internal static extern int GetDIBits([In] nint hdc, [In] nint hBitmap, uint start, uint lines, [Out] byte[] bits, ref EntryTableData.EntryTable bitmapInfo, uint usage);

	[DllImport("gdi32.dll", EntryPoint = "GetDIBits")]
	internal static extern int GetDIBits([In] nint hdc, [In] nint hBitmap, uint start, uint lines, ref nint bits, ref EntryTableData.EntryTable bitmapInfo, uint usage);
}
