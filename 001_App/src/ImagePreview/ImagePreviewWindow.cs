/*
 * Lets the user pick an image file and hands it to imageControl together with this window's
 * selection notifier. Each image that notifier reports as ready is mirrored into both preview
 * images. The handler is registered in the constructor, so it is in place before any file can be
 * opened.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using ZoomableImageControls;
using FileDialogs;
using CropSelectionNotifiers;
using System.Runtime.CompilerServices;

namespace ImagePreview
{
    public partial class ImagePreviewWindow : Window
    {
        private readonly CropSelectionNotifiers.ImageSelectionNotifier imageSelectionNotifier = new ImageSelectionNotifier();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImagePreviewWindow()
        {
            InitializeComponent();
            imageSelectionNotifier.AddImageReadyHandler(OnImageReady);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnImageReady(object sender, CroppedImageEvents.ImageReadyEventArgs e)
        {
            System.Windows.Media.Imaging.BitmapSource source = e.GetBitmapSource();
            previewImage.Source = source;
            previewImage2.Source = source;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenImageClick(object sender, System.Windows.RoutedEventArgs e)
        {
            string path = FileDialogs.FileDialogHelper.PickImageFile();
            if (!String.IsNullOrEmpty(path))
            {
                // Path.Combine with a single argument returns that path unchanged, and a file the
                // Bitmap constructor cannot load is not caught here.
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(Path.Combine(path));
                imageControl.SetImage(bitmap, this.imageSelectionNotifier);
            }
        }
    }
}
