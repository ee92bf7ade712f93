/*
 * Makes a tinted copy of a bitmap. Tint clones the input, locks the clone's pixels and copies them
 * into a managed byte array. It then rewrites each pixel's color bytes through ApplyGrayscaleTint
 * and copies the array back before unlocking. GetBytesPerPixel supplies the pixel width, and only
 * 3- and 4-byte formats have their pixels changed. Any other format yields an unaltered clone.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace ImageFilters
{
    public class BitmapColorizer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap Tint(Bitmap original, Color solidColor)
        {
            Bitmap bitmap = original.Clone() as Bitmap;
            // Locking in the clone's own pixel format keeps the byte layout matching what
            // GetBytesPerPixel reports.
            BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
            IntPtr scan = bitmapData.Scan0;
            int num = GetBytesPerPixel(bitmapData.PixelFormat);
            // A width of 2 or -1 skips the copy entirely. Widths 6 and 8 pass this check, but the
            // switch below skips every pixel, so their bytes are copied out and back unchanged.
            if (num >= 3)
            {
                // Stride can include row padding, so the buffer is Stride times height, and each
                // row begins at y times Stride. For example, a 3-pixel-wide 24bpp image has 9
                // pixel bytes per row and a stride of 12, so row 1 covers bytes 12 to 20.
                int num2 = bitmapData.Stride * bitmap.Height;
                byte[] array = new byte[num2];
                Marshal.Copy(scan, array, 0, num2);
                for (int y = 0; y < bitmap.Height; y++)
                {
                    int rowStart = y * bitmapData.Stride;
                    int rowEnd = rowStart + bitmap.Width * num;
                    for (int i = rowStart; i < rowEnd; i += num)
                    {
                        switch (num)
                        {
                        default:
                            continue;
                        case 3:
                        case 4:
                            break;
                        }
                        // Pixel bytes are stored blue, green, red, so i+2 is red and i is blue;
                        // the fourth byte of a 32bpp pixel is left as is.
                        ApplyGrayscaleTint(ref array[i + 2], ref array[i + 1], ref array[i], solidColor);
                    }
                }
                Marshal.Copy(array, 0, scan, num2);
            }
            bitmap.UnlockBits(bitmapData);
            return bitmap;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ApplyGrayscaleTint(ref byte red, ref byte green, ref byte blue, Color solidColor)
        {
            // This gives a weighted luminance scaled to roughly 0..1; because the weights sum to
            // 0.99, white gives about 0.99. Each channel becomes that fraction of the tint's
            // channel, truncated. For example, white with tint (200,100,0) becomes (198,99,0).
            double num = ((double)(int)red * 0.21 + (double)(int)green * 0.71 + (double)(int)blue * 0.07) / 255.0;
            red = (byte)(num * (double)(int)solidColor.R);
            green = (byte)(num * (double)(int)solidColor.G);
            blue = (byte)(num * (double)(int)solidColor.B);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetBytesPerPixel(PixelFormat pixelFormat)
        {
            switch (pixelFormat)
            {
            case PixelFormat.Format16bppRgb555:
            case PixelFormat.Format16bppRgb565:
            case PixelFormat.Format16bppArgb1555:
            case PixelFormat.Format16bppGrayScale:
                return 2;
            case PixelFormat.Format24bppRgb:
                return 3;
            case PixelFormat.Format32bppRgb:
            case PixelFormat.Format32bppPArgb:
            case PixelFormat.Format32bppArgb:
                return 4;
            case PixelFormat.Format48bppRgb:
                return 6;
            case PixelFormat.Format64bppArgb:
            case PixelFormat.Format64bppPArgb:
                return 8;
            default:
                return -1;
            }
        }
    }
}
