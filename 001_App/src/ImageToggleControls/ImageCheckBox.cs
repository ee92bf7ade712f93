using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using ResourceStrings;

namespace ImageToggleControls
{
    /// <summary>
    /// Check box that shows an image. Its look comes from the default style keyed on this type, so
    /// a theme must supply a style for ImageCheckBox.
    /// </summary>
    public class ImageCheckBox : CheckBox
    {
        public static readonly DependencyProperty ImageMarginProperty;

        public static readonly DependencyProperty ImageSourceProperty;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ImageCheckBox()
        {
            // Both properties are registered without metadata, so ImageMargin defaults to a zero
            // Thickness and ImageSource to null.
            ImageMarginProperty = DependencyProperty.Register(StringTable.Get(31378), typeof(Thickness), typeof(ImageCheckBox));
            ImageSourceProperty = DependencyProperty.Register(StringTable.Get(31404), typeof(ImageSource), typeof(ImageCheckBox));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageCheckBox), new FrameworkPropertyMetadata(typeof(ImageCheckBox)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageCheckBox()
        {
            // Clearing FocusVisualStyle removes the rectangle drawn on keyboard focus.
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
