using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZoomPanPanels
{
    /// <summary>
    /// A canvas shown scaled by Scale and then shifted by -Offset (Offset is in scaled units).
    /// </summary>
    public class ZoomAndPanPanel : Canvas
    {
        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register(nameof(Scale), typeof(double), typeof(ZoomAndPanPanel),
            new FrameworkPropertyMetadata(1.0, (d, e) => ((ZoomAndPanPanel)d).ScaleOverride((double)e.NewValue)));

        public static readonly DependencyProperty OffsetProperty = DependencyProperty.Register(nameof(Offset), typeof(Point), typeof(ZoomAndPanPanel),
            new FrameworkPropertyMetadata(new Point(), (d, e) => ((ZoomAndPanPanel)d).UpdateTransform()));

        private readonly ScaleTransform scaleTransform = new ScaleTransform();
        private readonly TranslateTransform translateTransform = new TranslateTransform();

        public ZoomAndPanPanel()
        {
            RenderTransform = new TransformGroup { Children = { scaleTransform, translateTransform } };
        }

        public double Scale
        {
            get => (double)GetValue(ScaleProperty);
            set => SetValue(ScaleProperty, value);
        }

        public Point Offset
        {
            get => (Point)GetValue(OffsetProperty);
            set => SetValue(OffsetProperty, value);
        }

        /// <summary>
        /// Called on each change of Scale.
        /// </summary>
        protected virtual void ScaleOverride(double newvalue)
        {
            UpdateTransform();
        }

        private void UpdateTransform()
        {
            scaleTransform.ScaleX = scaleTransform.ScaleY = Scale;
            translateTransform.X = -Offset.X;
            translateTransform.Y = -Offset.Y;
        }
    }
}
