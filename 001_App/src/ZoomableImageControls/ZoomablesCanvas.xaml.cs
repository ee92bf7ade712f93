/*
 * A pan-and-zoom image viewer that also crops selections. SetImage stores the source bitmap and
 * the ImageSelectionNotifier. FitToView then shows the image and picks a scale and offset on
 * zoomableCanvas that fit and center it. Mouse drags pan by changing zoomableCanvas.Offset, and
 * the wheel zooms around the cursor; both FitToView and zooming rebuild scaledBitmap, a copy of
 * the source resized to the current scale. ClipSnapshot, part of IMaskHost, cuts the selected area
 * out of scaledBitmap after shifting it by the offset and hands the result to the notifier.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Size = System.Windows.Size;
using Point = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;
using Image = System.Drawing.Image;
using Color = System.Drawing.Color;
using PixelFormat = System.Drawing.Imaging.PixelFormat;
using DisplayExtensions;
using System.Windows.Data;
using System.Runtime.CompilerServices;
using CropSelectionNotifiers;
using App.Masking;
using Cropping.Thumbs;

namespace ZoomableImageControls
{
    public partial class ZoomableImageControl : UserControl, IMaskHost
    {
        public static readonly DependencyProperty CanZoomProperty=
            DependencyProperty.Register("CanZoom", typeof(bool), typeof(ZoomableImageControl), new PropertyMetadata(true));

        public static readonly DependencyProperty CanMoveProperty =
            DependencyProperty.Register("CanMove", typeof(bool), typeof(ZoomableImageControl), new PropertyMetadata(true));

        /// <summary>
        /// MinScale and MaxScale are exclusive limits checked only by the wheel handler; FitToView
        /// may set any scale.
        /// </summary>
        public static readonly DependencyProperty MinScaleProperty =
            DependencyProperty.Register("MinScale", typeof(double), typeof(ZoomableImageControl), new PropertyMetadata(0.1));

        public static readonly DependencyProperty MaxScaleProperty=
            DependencyProperty.Register("MaxScale", typeof(double), typeof(ZoomableImageControl), new PropertyMetadata(10.0));

        /// <summary>
        /// Changes go to OnShowScrollBarChanged; the default true value alone does not invoke it.
        /// </summary>
        public static readonly DependencyProperty ShowScrollBarProperty =
            DependencyProperty.Register("ShowScrollBar", typeof(bool), typeof(ZoomableImageControl), new PropertyMetadata(true,OnShowScrollBarChanged));

        private Point lastMousePosition;

        private Bitmap sourceBitmap;

        private Bitmap scaledBitmap;

        private ImageSelectionNotifier selectionNotifier;

        public double MinScale
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (double)GetValue(MinScaleProperty);}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(MinScaleProperty, value);}
        }

        public double MaxScale
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (double)GetValue(MaxScaleProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(MaxScaleProperty, value); }
        }

        public bool CanZoom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)GetValue(CanZoomProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(CanZoomProperty, value); }
        }


        public bool CanMove
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)GetValue(CanMoveProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(CanMoveProperty, value); }
        }

        public bool ShowScrollBar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)GetValue(ShowScrollBarProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ShowScrollBarProperty, value); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnShowScrollBarChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ZoomableImageControl control)
            {
                var showScrollBar = (bool)e.NewValue;
                control.UpdateScrollBarVisibility(showScrollBar);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Grid CreateScrollBarContainer()
        {
            Grid grid = new Grid
            {
                Name = "scrollBarContainer"
            };
            Panel.SetZIndex(grid, -1);
            grid.SetBinding(WidthProperty, new Binding
            {
                Path = new PropertyPath("RealWidth"),
                Source = this
            });
            grid.SetBinding(HeightProperty, new Binding
            {
                Path = new PropertyPath("RealHeight"),
                Source = this
            });
            return grid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateScrollBarVisibility(bool visible)
        {
            if (zoomableCanvas == null)
            {
                return;
            }

            // On an empty canvas nothing happens. Otherwise the container is kept at index 0,
            // created there if the first child is anything else, and is collapsed rather than
            // removed when hidden.
            if (zoomableCanvas.Children.Count > 0)
            {
                if (!(zoomableCanvas.Children[0] is FrameworkElement frameworkElement) || frameworkElement.Name != "scrollBarContainer")
                {
                    frameworkElement = CreateScrollBarContainer();
                    zoomableCanvas.Children.Insert(0, frameworkElement);
                }
                frameworkElement.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual IInputElement GetPositionControl()
        {
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T FindNamedChild<T>(DependencyObject parent, string name) where T : FrameworkElement
        {
            // Searches depth-first, testing each child before its descendants. A null or empty
            // name matches the first T found, and null is returned when nothing matches.
            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(parent) - 1; i++)
            {
                DependencyObject dependencyObject = VisualTreeHelper.GetChild(parent, i);
                if (dependencyObject is T element && ((string.IsNullOrEmpty(name) || element.Name == name)))
                {
                    return (T)dependencyObject;
                }

                T found = FindNamedChild<T>(dependencyObject, name);
                if (found != null)
                {
                    return found;
                }
            }

            return default(T);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZoomableImageControl()
        {
            InitializeComponent();
            // Preview (tunneling) handlers see the mouse before the scroll viewer's children do,
            // so the wheel handler can mark events handled first.
            zoomablesScrollViewer.PreviewMouseMove += OnPreviewMouseMove;
            zoomablesScrollViewer.PreviewMouseWheel += OnPreviewMouseWheel;
            zoomablesScrollViewer.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
            zoomablesScrollViewer.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
            innerCanvas.SetHandler(this);
            innerCanvas.SetFixedSize(new Size(100.0, 100.0));
            // On Loaded the image is fitted again, now that ActualWidth and ActualHeight reflect
            // layout.
            Loaded += OnLoaded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // innerCanvas may move only when the press lands on an exact MaskOverlay, because
            // GetType equality excludes derived types. Releasing the button restores true.
            innerCanvas.CanMove = e.Source.GetType() == typeof(MaskOverlay);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            innerCanvas.CanMove = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!CanMove)
            {
                return;
            }

            // Drags on a scroll bar's Thumb or RepeatButton scroll by themselves and are not also
            // treated as a pan.
            if (e.LeftButton == MouseButtonState.Pressed && e.Source == zoomablesScrollViewer && ((e.OriginalSource is Thumb) || (e.OriginalSource is RepeatButton)))
            {
                return;
            }

            Point position = e.GetPosition(GetPositionControl());
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // While innerCanvas reports a move that began on a MaskOverlay, the drag belongs
                // to it and the view is not panned.
                if (innerCanvas.GetIsMoving() && innerCanvas.CanMove)
                {
                    return;
                }

                // The offset moves opposite to the mouse: a 10-pixel drag to the right lowers
                // Offset.X by 10, so the content follows the pointer. lastMousePosition is updated
                // even when no button is pressed, so the first drag step covers only the distance
                // since the previous move.
                zoomableCanvas.Offset -= position - lastMousePosition;
                innerCanvas.CommitClip();
            }

            lastMousePosition = position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!CanZoom)
            {
                return;
            }

            if (e.Source == zoomablesScrollViewer && e.OriginalSource is System.Windows.Shapes.Rectangle)
            {
                e.Handled = true;
                return;
            }

            // One notch (Delta 120) gives 2^(1/3), about 1.26, so three notches double the scale;
            // -120 gives about 0.794.
            double factor = Math.Pow(2.0, e.Delta / 3.0 / 120.0);
            double newScale = zoomableCanvas.Scale * factor;
            // Steps that would reach or pass a limit are dropped, not clamped. At scale 9 with
            // MaxScale 10, a 1.26 step to 11.3 is ignored and the scale stays 9.
            if (newScale >= MaxScale || newScale <= MinScale)
            {
                e.Handled = true;
                return;
            }

            zoomableCanvas.Scale = newScale;
            Vector vector = (Vector)e.GetPosition(GetPositionControl());
            // Keeps the content point under the cursor fixed. With Offset (0,0), the cursor at
            // (100,50) and factor 2, that point moves to (200,100); the new Offset (100,50) puts
            // it back under the cursor.
            zoomableCanvas.Offset = (Point)((Vector)(zoomableCanvas.Offset + vector) * factor - vector);
            e.Handled = true;
            scaledBitmap?.Dispose();
            scaledBitmap = ScaleBitmap(sourceBitmap, zoomableCanvas.Scale);
            innerCanvas.CommitClip();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            RefreshImage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshImage()
        {
            FitToView();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FitToView()
        {
            if (sourceBitmap == null)
                return;

            backImage.Source = sourceBitmap.ToBitmapSource();
            int width = sourceBitmap.Width;
            int height = sourceBitmap.Height;
            // The smaller ratio fits the whole image inside the control at its laid-out size.
            double scale = Math.Min(ActualWidth / (double)width, ActualHeight / (double)height);
            // Centers the scaled image. In an 800x600 control a 1600x900 image gets scale 0.5 and
            // becomes 800x450. Its offset is then (0, -75), and the negative Y leaves equal bands
            // above and below.
            var offset = new Point((width * scale - ActualWidth) / 2.0, (height * scale - ActualHeight) / 2.0);
            zoomableCanvas.Scale = scale;
            zoomableCanvas.Offset = offset;
            scaledBitmap?.Dispose();
            scaledBitmap = ScaleBitmap(sourceBitmap, zoomableCanvas.Scale);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetImage(Bitmap bitmap, ImageSelectionNotifier notifier)
        {
            selectionNotifier = notifier;
            // The bitmap is kept as given; FitToView builds scaledBitmap from it.
            sourceBitmap= bitmap;
            RefreshImage();
            innerCanvas.CommitClip();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap ScaleBitmap(Image image, double scale)
        {
            if (image == null)
            {
                return null;
            }

            // Convert.ToInt32 rounds to the nearest integer with ties to even, so 1001 pixels at
            // scale 0.5 gives 500.5 and then 500.
            Bitmap bitmap = new Bitmap(Convert.ToInt32(image.Width * scale), Convert.ToInt32(image.Height * scale));
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.Clear(Color.Transparent);
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            Rectangle destRect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            graphics.DrawImage(image, destRect);
            graphics.Dispose();
            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap CropScaledBitmap(Rect selection)
        {
            // A selection under one pixel on either side would crop to an empty bitmap.
            if (selection.Width < 1 || selection.Height < 1 || scaledBitmap == null)
            {
                return null;
            }
            // Selection coordinates are relative to the view, while scaledBitmap starts at the
            // content origin, so the integer part of the offset is added. A selection (10.6, 20,
            // 100.9, 50) with Offset (40.5, 30) reads a 100 by 50 region starting at (50, 50).
            Rectangle source = selection.ToDrawingRectangle();
            int srcX = source.X + (int)zoomableCanvas.Offset.X;
            int srcY = source.Y + (int)zoomableCanvas.Offset.Y;
            Rectangle srcRect = new Rectangle(srcX, srcY, source.Width, source.Height);
            Rectangle destRect = new Rectangle(0, 0, source.Width, source.Height);
            if (scaledBitmap != null)
            {
                // The crop is measured in scaled pixels, not source pixels, so its resolution
                // depends on the current zoom.
                Bitmap bitmap = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.DrawImage(scaledBitmap, destRect, srcRect, GraphicsUnit.Pixel);
                }

                return bitmap;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Bitmap GetSelectionBitmap(Rect selection)
        {
            return CropScaledBitmap(selection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShowMaskFinished(Rect selection)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClipSnapshot(Rect selection)
        {
            // Nothing is raised when the selection is under one pixel wide or high, or when no
            // scaled bitmap exists. Otherwise the bitmap goes, with a null sender, to the notifier
            // stored by SetImage, and it is not disposed here.
            Bitmap bitmap = GetSelectionBitmap(selection);
            if (bitmap != null)
            {
                selectionNotifier.RaiseImageReady(null, bitmap);
            }
        }
    }
}
