/*
 * A templated WPF control that holds two UIElement slots, a splitter distance and an orientation
 * as dependency properties. It has no layout or drawing code of its own, so a style keyed to its
 * type must supply the template that places the children. SplitterDistance starts at 100, makes
 * the control measure again whenever it changes, and is two-way by default.
 */
using System.Windows;
using System.Windows.Controls;

namespace FileBrowser.Controls
{
    public class SplitterPanel : Control
    {
        public static readonly DependencyProperty Child1Property;
        public static readonly DependencyProperty Child2Property;
        public static readonly DependencyProperty SplitterDistanceProperty;
        public static readonly DependencyProperty OrientationProperty;

        static SplitterPanel()
        {
            // Without this override the control would get the base Control style, which has no
            // template, so nothing would render; WPF looks instead for a style whose key is
            // typeof(SplitterPanel).
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SplitterPanel), new FrameworkPropertyMetadata(typeof(SplitterPanel)));
            Child1Property = DependencyProperty.Register("Child1", typeof(UIElement), typeof(SplitterPanel), new UIPropertyMetadata(null));
            Child2Property = DependencyProperty.Register("Child2", typeof(UIElement), typeof(SplitterPanel), new UIPropertyMetadata(null));
            // AffectsMeasure makes any new distance trigger a new measure pass.
            // BindsTwoWayByDefault means a binding written without a Mode also pushes changes made
            // on the control back to its source.
            SplitterDistanceProperty = DependencyProperty.Register("SplitterDistance", typeof(double), typeof(SplitterPanel), new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            OrientationProperty = DependencyProperty.Register("Orientation", typeof(System.Windows.Controls.Orientation), typeof(SplitterPanel), new UIPropertyMetadata(null));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Bindings and styles call SetValue directly, so logic placed in these wrapper setters
        /// would not run for them.
        /// </summary>
        public UIElement Child1
        {
            get { return (UIElement)GetValue(Child1Property); }
            set { SetValue(Child1Property, value); }
        }

        public UIElement Child2
        {
            get { return (UIElement)GetValue(Child2Property); }
            set { SetValue(Child2Property, value); }
        }

        public double SplitterDistance
        {
            get { return (double)GetValue(SplitterDistanceProperty); }
            set { SetValue(SplitterDistanceProperty, value); }
        }

        public System.Windows.Controls.Orientation Orientation
        {
            get { return (System.Windows.Controls.Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }   
        }
    }
}
