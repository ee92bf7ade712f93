/*
 * Defines eight attached brush properties that any WPF element can carry, so that styles and
 * templates can read colours for normal, pointer-over, pressed, focused and selected states from
 * the element itself. Each property comes with a static Get/Set pair that just forwards to
 * GetValue/SetValue on the target object. The registrations are static readonly fields, so they
 * run in the type initializer before any accessor can use them. Seven of the properties inherit
 * down the element tree and redraw on change. SelectedForeground does neither.
 */
using System.Windows;
using System.Windows.Media;
using System.Runtime.CompilerServices;

namespace CyneBex.Controls.Helpers
{
    /// <summary>
    /// Holds only static members and is never instantiated by the shown code. It serves as the
    /// owner type that XAML names when writing an attached property such as
    /// ControlColorHelper.BackgroundBrush.
    /// </summary>
    public class ControlColorHelper
    {
        /// <summary>
        /// Each Set/Get pair must be named Set or Get plus the registered name, for example
        /// "BackgroundBrush", so that the XAML parser can find it for attached-property syntax. The
        /// attribute keeps the JIT from inlining the method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetBackgroundBrush(DependencyObject obj, SolidColorBrush value)
        {
            // Stores a local value, which outranks inherited and default values. WPF rejects a
            // value that is not a SolidColorBrush, but null is accepted because the property type
            // is a reference type.
            obj.SetValue(BackgroundBrushProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SolidColorBrush GetBackgroundBrush(DependencyObject obj)
        {
            // When no value is set locally or inherited, this returns the shared transparent
            // default, not null. The cast succeeds because only SolidColorBrush values or null can
            // be stored.
            return (SolidColorBrush)obj.GetValue(BackgroundBrushProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetBorderBrush(DependencyObject obj, SolidColorBrush value)
        {
            obj.SetValue(BorderBrushProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SolidColorBrush GetBorderBrush(DependencyObject obj)
        {
            return (SolidColorBrush)obj.GetValue(BorderBrushProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetForegroundBrush(DependencyObject obj, SolidColorBrush value)
        {
            obj.SetValue(ForegroundBrushProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SolidColorBrush GetForegroundBrush(DependencyObject obj)
        {
            return (SolidColorBrush)obj.GetValue(ForegroundBrushProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetPressedForegroundBrush(DependencyObject obj, SolidColorBrush value)
        {
            obj.SetValue(PressedForegroundBrushProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SolidColorBrush GetPressedForegroundBrush(DependencyObject obj)
        {
            return (SolidColorBrush)obj.GetValue(PressedForegroundBrushProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMouseOverBackgroundBrush(DependencyObject obj, SolidColorBrush value)
        {
            obj.SetValue(MouseOverBackgroundBrushProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SolidColorBrush GetMouseOverBackgroundBrush(DependencyObject obj)
        {
            return (SolidColorBrush)obj.GetValue(MouseOverBackgroundBrushProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetFocusBorderBrush(DependencyObject obj, SolidColorBrush value)
        {
            obj.SetValue(FocusBorderBrushProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SolidColorBrush GetFocusBorderBrush(DependencyObject obj)
        {
            return (SolidColorBrush)obj.GetValue(FocusBorderBrushProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMouseOverBorderBrush(DependencyObject obj, SolidColorBrush value)
        {
            obj.SetValue(MouseOverBorderBrushProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SolidColorBrush GetMouseOverBorderBrush(DependencyObject obj)
        {
            return (SolidColorBrush)obj.GetValue(MouseOverBorderBrushProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetSelectedForeground(DependencyObject obj, SolidColorBrush value)
        {
            // SelectedForeground is registered without Inherits, so a value set here affects only
            // this object and not its descendants.
            obj.SetValue(SelectedForegroundProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SolidColorBrush GetSelectedForeground(DependencyObject obj)
        {
            // Unlike the other getters, this returns a black brush when nothing is set, because of
            // the different default in its registration.
            return (SolidColorBrush)obj.GetValue(SelectedForegroundProperty);
        }

        /// <summary>
        /// Inherits means that a value set on a container reaches every descendant that has no
        /// value of its own. AffectsRender makes WPF redraw an element when the value changes. The
        /// single transparent brush created here is the default for every object that has no value.
        /// </summary>
        public static readonly DependencyProperty BackgroundBrushProperty =
            DependencyProperty.RegisterAttached("BackgroundBrush", typeof(SolidColorBrush), typeof(ControlColorHelper),
                new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Transparent), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Uses the same metadata as BackgroundBrush: a transparent default, inheritance and a
        /// redraw on change. The same holds for every registration down to SelectedForeground.
        /// </summary>
        public static readonly DependencyProperty PressedForegroundBrushProperty =
            DependencyProperty.RegisterAttached("PressedForegroundBrush", typeof(SolidColorBrush), typeof(ControlColorHelper),
                new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Transparent), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty ForegroundBrushProperty =
            DependencyProperty.RegisterAttached("ForegroundBrush", typeof(SolidColorBrush), typeof(ControlColorHelper),
                new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Transparent), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty BorderBrushProperty =
            DependencyProperty.RegisterAttached("BorderBrush", typeof(SolidColorBrush), typeof(ControlColorHelper),
                new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Transparent), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty MouseOverBackgroundBrushProperty =
            DependencyProperty.RegisterAttached("MouseOverBackgroundBrush", typeof(SolidColorBrush), typeof(ControlColorHelper),
                new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Transparent), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty FocusBorderBrushProperty =
            DependencyProperty.RegisterAttached("FocusBorderBrush", typeof(SolidColorBrush), typeof(ControlColorHelper),
                new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Transparent), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty MouseOverBorderBrushProperty =
            DependencyProperty.RegisterAttached("MouseOverBorderBrush", typeof(SolidColorBrush), typeof(ControlColorHelper),
                new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Transparent), FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Uses plain PropertyMetadata, so changing this value neither flows to child elements nor
        /// forces a redraw through metadata. Its default is one shared black brush.
        /// </summary>
        public static readonly DependencyProperty SelectedForegroundProperty =
            DependencyProperty.RegisterAttached("SelectedForeground", typeof(SolidColorBrush), typeof(ControlColorHelper),
                new PropertyMetadata(new SolidColorBrush(Colors.Black)));
    }
}
