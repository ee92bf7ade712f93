/*
 * Shared WPF and GDI+ helpers. They convert rectangles between the two coordinate types, measure
 * and capture the whole multi-monitor desktop, turn a GDI+ bitmap into a WPF BitmapSource and walk
 * the visual tree upward. They also fetch a transform of a wanted type from an element's
 * RenderTransform, installing a standard TransformGroup first when that transform is identity.
 * Capture and conversion failures come back as null rather than as exceptions.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DisplayExtensions
{
    public static class DisplayExtensionMethods
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rect ToWpfRect(this Rectangle rectangle)
        {
            return new Rect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rectangle ToDrawingRectangle(this Rect rect)
        {
            // Each double is cast to int, truncating toward zero: a Rect at (10.7, -3.9) sized
            // 99.9 by 50.2 becomes (10, -3, 99, 50).
            return new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public static Rect GetVirtualScreenBounds()
		{
			// Starting from Rect.Empty makes the first Union take the first screen's bounds; with
			// no screens the result stays Rect.Empty.
			Rect rect = Rect.Empty;
			foreach (var screen in System.Windows.Forms.Screen.AllScreens)
			{
                rect.Union(screen.Bounds.ToWpfRect());
            }
			return rect;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap CaptureVirtualScreen()
        {
            Bitmap bitmap;
            try
            {
                Rectangle virtualScreen = System.Windows.Forms.SystemInformation.VirtualScreen;
                bitmap = new Bitmap(virtualScreen.Width, virtualScreen.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // The virtual screen's origin can be negative when a monitor sits left of or
                    // above the primary one, e.g. X = -1920. Copying from that origin to (0,0)
                    // keeps every monitor inside the bitmap.
                    graphics.CopyFromScreen(virtualScreen.X, virtualScreen.Y, 0, 0, virtualScreen.Size, CopyPixelOperation.SourceCopy);
                }

                return bitmap;
            }
            catch (Exception) { }

            // Reached when creating the bitmap or copying the screen throws, so callers must
            // handle null.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BitmapSource ToBitmapSource(this Bitmap bitmap)
        {
            IntPtr hBitmap = IntPtr.Zero;
            try
            {
                // GetHbitmap creates a separate GDI bitmap, so the finally block deletes it
                // whether the conversion succeeds or fails.
                hBitmap = bitmap.GetHbitmap();
                return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            catch
            {
                return null;
            }
            finally
            {
                if (hBitmap != IntPtr.Zero)
                    DeleteObject(hBitmap);
            }
        }

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T FindAncestor<T>(this DependencyObject element)
        {
            // The search starts with element itself, so an element that already is a T is returned
            // unchanged. A null input or a chain with no T gives default(T).
            while (element != null && !(element is T))
            {
                element = VisualTreeHelper.GetParent(element);
            }

            if (element != null && element is T)
            {
                return (T)(object)element;
            }

            return default(T);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetOrCreateTransform<T>(this UIElement element) where T : Transform
        {
            // Any transform whose matrix is identity is replaced. That covers the default
            // RenderTransform, and also an existing group whose children are all at rest, which is
            // swapped for new transform objects.
            if (element.RenderTransform.Value.IsIdentity)
                element.RenderTransform = CreateTransformGroup();
            if (element.RenderTransform is T transform)
                return transform;
            if (element.RenderTransform is TransformGroup transformGroup)
            {
                foreach (var child in transformGroup.Children)
                {
                    if (child is T childTransform)
                        return childTransform;
                }
            }

            // Reached when RenderTransform is a non-identity transform that is neither a T nor a
            // group with a direct child of type T.
            throw new NotSupportedException($"请返回使用{typeof(T).Name}的{element}的RenderTransform相关方法：{element.RenderTransform}");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TransformGroup CreateTransformGroup()
        {
            // Children apply in this order, so the scale and skew also act on the translation.
            return new TransformGroup
            {
                Children =
                {
                    new RotateTransform(),
                    new TranslateTransform(),
                    new ScaleTransform(),
                    new SkewTransform()
                }
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsFinite(this double value)
        {
            // NaN and both infinities return false; every other double, zero and negatives
            // included, returns true.
            if (double.IsInfinity(value) || double.IsNaN(value) || double.IsNegativeInfinity(value) || double.IsPositiveInfinity(value))
                return false;
            return true;
        }
    }
}
