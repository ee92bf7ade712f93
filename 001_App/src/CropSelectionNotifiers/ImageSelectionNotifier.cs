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

        public void AddImageReadyHandler(EventHandler<ImageReadyEventArgs> handler) => Subscribe(handler);

        public void RaiseImageReady(object sender, Bitmap bitmap) => ImageReady?.Invoke(sender, new ImageReadyEventArgs(bitmap));
    }
}
