/*
 * Turns an icon handle into a 32-bit DIB section with per-pixel alpha, sized to w.
 * CreateAlphaBitmap sets up a memory DC holding the DIB and opens a buffered paint on it. It draws
 * the icon into the buffer, then lets ConvertToAlpha fix transparency before the buffer is copied
 * back. ConvertToAlpha leaves the pixels alone if any already has alpha (originalIconCRC).
 * Otherwise ApplyMask uses the icon's mask bitmap to make masked pixels fully transparent and the
 * rest opaque. The returned DIB handle belongs to the caller.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using EntryTableData;
using FeatureStateData;
using Interop.Regions;
using Native.Gdi;
using Native.Kernel;
using RectStructs;
using Rendering;

namespace LayeredImage
{
    public static class LayeredWindowRenderer
    {
        public static IntPtr CreateAlphaBitmap(IntPtr icon, Size w)
        {
            WindowNativeMethods.BufferedPaintInit();

            // Get device context
            var hdcMem = GdiNative.CreateCompatibleDC(IntPtr.Zero);

            // A setup failure returns IntPtr.Zero, so a zero result means no bitmap was produced.
            if (hdcMem == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }

            if (!CreateDib(hdcMem, w, out var bits, out var hbmp))
            {
                GdiNative.DeleteDC(hdcMem);

                return IntPtr.Zero;
            }

            // Select dib into memory DC
            var hbmpOld = GdiNative.SelectObject(hdcMem, hbmp);

            if (hbmpOld == IntPtr.Zero)
            {
                GdiNative.DeleteDC(hdcMem);

                return IntPtr.Zero;
            }

            // These four byte values are copied into unmanaged memory, and the pointer travels
            // inside the paint parameters.
            var bf = new ColorBytes
            {
                Red = 0,
                Green = 0,
                Blue = 255,
                Alpha = 1
            };

            var paintParams = new MemoryRegion();
            // The first field is set to the struct's own size.
            paintParams.Flags = (uint)Marshal.SizeOf(paintParams);
            paintParams.Protection = 1u;
            paintParams.AllocationBase = Marshal.AllocHGlobal(Marshal.SizeOf(bf));

            Marshal.StructureToPtr(bf, paintParams.AllocationBase, false);

            var rect = new AttachOption(0, 0, w.Width, w.Height);

            // The buffered paint covers the whole w rectangle. The icon is drawn into the buffer's
            // DC hdcPaint, not into hdcMem directly.
            var hb = WindowNativeMethods.BeginBufferedPaint(hdcMem, ref rect, UpdateFlags.Dib, ref paintParams, out var hdcPaint);

            // The unmanaged copy is freed right after BeginBufferedPaint returns, so it lives only
            // for that call.
            Marshal.FreeHGlobal(paintParams.AllocationBase);

            if (hb != IntPtr.Zero)
            {
                // Draw the menu icon onto the dib
                if (GdiNative.DrawIconEx(hdcPaint, 0, 0, icon, w.Width, w.Height, 0, IntPtr.Zero, 3))
                {
                    // The alpha fix-up works on the paint buffer's pixels, before EndBufferedPaint
                    // copies them out.
                    ConvertToAlpha(hb, hdcMem, icon, w);
                }

                // Passing true copies the buffer into hdcMem, and so into the selected DIB hbmp.
                WindowNativeMethods.EndBufferedPaint(hb, true);
            }

            // Select old bitmap back into memory DC
            GdiNative.SelectObject(hdcMem, hbmpOld);

            // Cleanup
            GdiNative.DeleteDC(hdcMem);
            WindowNativeMethods.BufferedPaintUnInit();

            // The old bitmap was reselected before the DC was deleted, so hbmp is no longer
            // selected into any DC and can be handed out.
            return hbmp;
        }

        private static bool CreateDib(IntPtr hdc, Size w, out IntPtr ppvBits, out IntPtr hBitmap)
        {
            // Create a 32bit DIB
            var dib = new EntryTable
            {
                Header = new PackedMetrics
                {
                    Flags = (uint)Marshal.SizeOf(typeof(PackedMetrics)),
                    Scale = 1,
                    Color = 0,
                    Left = w.Width,
                    Top = w.Height,
                    Depth = 32
                }
            };

            // Returns false if either the bitmap handle or its pixel pointer comes back zero.
            hBitmap = GdiNative.CreateDIBSection(hdc, ref dib, 0, out ppvBits, IntPtr.Zero, 0);
            return hBitmap != IntPtr.Zero && ppvBits != IntPtr.Zero;
        }

        private static unsafe void ConvertToAlpha(IntPtr paintBuffer, IntPtr hdc, IntPtr icon, Size w)
        {
            // A non-zero HRESULT means no pixel access. On success, bits2 is the buffer's row
            // width in pixels, which can be larger than w.Width.
            if (WindowNativeMethods.GetBufferedPaintBits(paintBuffer, out var bits, out var bits2) != 0)
            {
                return;
            }

            var argb = (uint*)bits.ToPointer();

            // An icon that already carries any alpha keeps its own transparency.
            if (originalIconCRC(argb, w, bits2))
            {
                return;
            }

            if (!MenuNativeMethods.GetIconInfo(icon, out var iconInfo))
            {
                return;
            }

            // Without a mask bitmap, the pixels stay as drawn.
            if (iconInfo.Context != IntPtr.Zero)
            {
                ApplyMask(hdc, argb, iconInfo.Context, w, bits2);
            }

            // Both bitmaps that GetIconInfo created are deleted here.
            GdiNative.DeleteObject(iconInfo.Tag);
            GdiNative.DeleteObject(iconInfo.Context);
        }

        private static unsafe bool originalIconCRC(uint* icon, Size w, int stride)
        {
            // len is the padding pixels at the end of each row. For example, w.Width 16 and stride
            // 20 give len 4, so after each row the pointer skips 4 × 4 = 16 bytes.
            var len = (uint)(stride - w.Width);

            for (var height = w.Height; height != 0; height--)
            {
                for (var width = w.Width; width != 0; width--)
                {
                    // Tests the top byte of each 32-bit pixel. The first non-zero one ends the
                    // scan with true.
                    if ((*icon++ & 0xFF000000u) != 0u) // Alpha
                    {
                        return true;
                    }
                }

                icon = (uint*)((byte*)icon + len * 4);
            }

            return false;
        }

        private static unsafe void ApplyMask(IntPtr dc, uint* bitmap, IntPtr hMask, Size w, int stride)
        {
            var dib = new EntryTable
            {
                Header = new PackedMetrics
                {
                    Flags = (uint)Marshal.SizeOf(typeof(PackedMetrics)),
                    Scale = 1,
                    Color = 0,
                    Left = w.Width,
                    Top = w.Height,
                    Depth = 32
                }
            };

            var heap = KernelNative.GetProcessHeap();
            // Holds one 32-bit value per mask pixel. For example, 16 × 16 gives 16 × 4 × 16 = 1024
            // bytes.
            var pbmi = (void*)KernelNative.HeapAlloc(heap, 0, new UIntPtr((uint)(dib.Header.Left * 4 * dib.Header.Top)));

            if (pbmi == (void*)0)
            {
                return;
            }

            var pbmi2 = new IntPtr(pbmi);

            // The pixels are rewritten only if GetDIBits returns exactly Top scan lines, meaning
            // the whole mask was read.
            if (GdiNative.GetDIBits(dc, hMask, 0, (uint)dib.Header.Top, ref *(IntPtr*)pbmi2.ToPointer(), ref dib, 0) == dib.Header.Top)
            {
                var len = (uint)(stride - dib.Header.Left);
                var i2 = (uint*)pbmi;

                for (var height = (uint)dib.Header.Top; height != 0; height--)
                {
                    for (var width = (uint)dib.Header.Left; width != 0; width--)
                    {
                        // A non-zero mask pixel makes the target pixel fully transparent. A zero
                        // one keeps its colour and gets full alpha.
                        if (*i2++ != 0u)
                        {
                            *bitmap++ = 0u;
                        }
                        else
                        {
                            *bitmap++ |= 0xFF000000u;
                        }
                    }

                    bitmap = (uint*)((byte*)bitmap + len * 4);
                }
            }

            // The heap block is freed whether or not GetDIBits succeeded.
            KernelNative.HeapFree(heap, 0, new IntPtr(pbmi));
        }
    }
}
