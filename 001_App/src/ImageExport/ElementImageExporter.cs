/*
 * Renders WPF elements into bitmaps at 96 DPI with Pbgra32 pixels. The results are either written
 * as PNG files or returned as a WPF or System.Drawing image. Every path starts from
 * RenderTargetBitmap.Render. Paths that need a System.Drawing image or a cached BitmapImage first
 * encode a PNG into a MemoryStream and then decode it again. Methods without a size argument read
 * ActualWidth/ActualHeight (the laid-out size), while the two save methods read Width/Height, so
 * those need the element's size set explicitly.
 */
using System.Runtime.CompilerServices;
using System;
using System.Linq;

using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Runtime.Versioning;
using System.IO;

namespace ImageExport
{
    public class ElementImageExporter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveElementImages(FrameworkElement fe, string filename)
        {
            // The cast truncates the double sizes, so a Width of 300.7 renders 300 pixels wide.
            int w = (int)fe.Width, h = (int)fe.Height;
            var ico = RenderToBitmap(fe, w, h);
            // The unscaled render is written first, under the given name with ".original.png"
            // appended; the square version then goes to the given name itself.
            ico.Save(filename + ".original.png");
            // The square side is the shorter edge: a 300×200 element gives a 200×200 target size
            // for SquareIcon.
            int min = Math.Min(w, h);
            var bmp = BitmapSourceFactory.SquareIcon(ico, new System.Drawing.Size(min, min));
            bmp.Save(filename);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveElementAsPng(System.Windows.FrameworkElement control, string filename)
        {
            int w = (int)control.Width, h = (int)control.Height;
            // At 96 DPI one device-independent unit maps to one pixel, so the bitmap's pixel size
            // equals w×h.
            RenderTargetBitmap bitmap = new RenderTargetBitmap(w, h, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(control);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            // FileMode.Create overwrites any existing file with that name.
            FileStream stream = new FileStream(filename, FileMode.Create);
            encoder.Save(stream);
            stream.Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Bitmap RenderToBitmap(System.Windows.FrameworkElement control, int width, int height)
        {
            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(control);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));

            // Save to a memory stream...
            System.Drawing.Bitmap rs = null;
            using (MemoryStream ms = new MemoryStream())
            {
                encoder.Save(ms);
                // Encoding leaves the position at the end of the stream, so it must be rewound
                // before the PNG data can be read back.
                ms.Seek(0, SeekOrigin.Begin);
                // Read from memory!
                // The copy holds its own pixels, so it stays usable after the stream is disposed.
                using (System.Drawing.Image newImage = new System.Drawing.Bitmap(ms))
                {
                    rs = new System.Drawing.Bitmap(newImage);
                }
            }
            return rs;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Bitmap RenderActualSizeBitmap(System.Windows.FrameworkElement control)
        {
            // Unlike SaveElementImages this uses the laid-out size, which stays 0 until the
            // element has gone through layout.
            int w = (int)control.ActualWidth, h = (int)control.ActualHeight;
            return RenderToBitmap(control, w, h);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BitmapSource RenderToBitmapSource(System.Windows.FrameworkElement control)
        {
            int h = (int)control.ActualHeight, w = (int)control.ActualWidth;
            RenderTargetBitmap bitmap = new RenderTargetBitmap(w, h, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(control);
            // The frame wraps the rendered bitmap directly, with no PNG round trip.
            return BitmapFrame.Create(bitmap);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Windows.Media.Imaging.BitmapImage RenderToBitmapImage(System.Windows.FrameworkElement control)
        {
            int h = (int)control.ActualHeight, w = (int)control.ActualWidth;
            RenderTargetBitmap bitmap = new RenderTargetBitmap(w, h, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(control);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));

            // Save to a memory stream...
            System.Windows.Media.Imaging.BitmapImage rs = new System.Windows.Media.Imaging.BitmapImage(); ;
            using (MemoryStream ms = new MemoryStream())
            {
                encoder.Save(ms);
                // Rewinding is required here too, so that BitmapImage reads the PNG from its first
                // byte.
                ms.Seek(0, SeekOrigin.Begin);
           
                rs.BeginInit();
                // OnLoad makes EndInit read the whole stream into memory, which keeps the image
                // usable after the using block disposes ms.
                rs.CacheOption = BitmapCacheOption.OnLoad;
                rs.StreamSource = ms;
                rs.EndInit();
            }
            return rs;
        }
    }

}
