using System.Drawing;
using System.Windows.Media.Imaging;

namespace CroppedImageEvents
{
    /// <summary>
    /// A cropped image picked in the zoomable image control.
    /// </summary>
    public class ImageReadyEventArgs : EventArgs
    {
        private readonly Bitmap bitmap;
        private BitmapSource source;

        public ImageReadyEventArgs(Bitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        public Bitmap GetBitmap() => bitmap;

        public BitmapSource GetBitmapSource() => source ?? (source = (BitmapSource)BitmapSourceFactory.ToImageSource(bitmap));

        public BitmapSource GetSource() => GetBitmapSource();
    }
}
