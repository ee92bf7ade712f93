/*
 * A radio button with two extra dependency properties, an image source and a margin for that
 * image, for its template to bind to. The static constructor registers both properties and points
 * the default style key at this type, so WPF looks up a style keyed by ImageRadioButton instead of
 * the stock RadioButton style.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using ResourceStrings;

namespace ImageRadioButtons
{
    public class ImageRadioButton : RadioButton
    {
        public static readonly DependencyProperty ImageMarginProperty;

        public static readonly DependencyProperty ImageSourceProperty;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ImageRadioButton()
        {
            // Names come from StringTable by index. Both are registered without metadata, so
            // ImageMargin starts as a zero Thickness and ImageSource as null.
            ImageMarginProperty = DependencyProperty.Register(StringTable.Get(31378), typeof(Thickness), typeof(ImageRadioButton));
            ImageSourceProperty = DependencyProperty.Register(StringTable.Get(31404), typeof(ImageSource), typeof(ImageRadioButton));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageRadioButton), new FrameworkPropertyMetadata(typeof(ImageRadioButton)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageRadioButton()
        {
            // Clearing FocusVisualStyle stops WPF from drawing its dashed keyboard-focus rectangle
            // around the button.
            base.FocusVisualStyle = null;
        }

        public Thickness ImageMargin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (Thickness)GetValue(ImageMarginProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(ImageMarginProperty, value);
            }
        }

        public ImageSource ImageSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (ImageSource)GetValue(ImageSourceProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(ImageSourceProperty, value);
            }
        }
    }
}
