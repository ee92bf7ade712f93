using System.Drawing;
using CroppedImageEvents;

namespace CropSelectionNotifiers
{
    /// <summary>
    /// Hands the image cropped in a zoomable image control to the window that shows it.
    /// </summary>
    public class ImageSelectionNotifier
    {
        private event EventHandler<ImageReadyEventArgs> ImageReady;

        public void Subscribe(EventHandler<ImageReadyEventArgs> handler) => ImageReady += handler;

        public void Ek9GCw1QO3m(EventHandler<ImageReadyEventArgs> handler) => Subscribe(handler);

        public void X96GCpVIJeY(object sender, Bitmap bitmap) => ImageReady?.Invoke(sender, new ImageReadyEventArgs(bitmap));
    }
}
