/*
 * A check box with four extra dependency properties for its style to bind to: a top text, a bottom
 * text, a custom text, and a Visibility value for the custom part. The static constructor
 * registers them and redirects the default style key to this type, so WPF applies a style keyed by
 * TextCheckBox. The instance constructor only turns off the focus rectangle. None of the
 * properties has a change callback, so the class itself reacts to none of them.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using ResourceStrings;

namespace TextCheckBoxes
{
    public class TextCheckBox : CheckBox
    {
        public static readonly DependencyProperty TopTextProperty;

        public static readonly DependencyProperty BottomTextProperty;

        public static readonly DependencyProperty IsCustomProperty;

        public static readonly DependencyProperty CustomTextProperty;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextCheckBox()
        {
            // With FocusVisualStyle set to null, WPF draws no dashed focus rectangle when the
            // check box gets keyboard focus.
            base.FocusVisualStyle = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static TextCheckBox()
        {
            // Top and bottom text start as an empty string, not null, so a bound TextBlock shows
            // nothing until a value is set.
            TopTextProperty = DependencyProperty.Register(StringTable.Get(31430), typeof(string), typeof(TextCheckBox), new PropertyMetadata(""));
            BottomTextProperty = DependencyProperty.Register(StringTable.Get(31448), typeof(string), typeof(TextCheckBox), new PropertyMetadata(""));
            // IsCustom is typed Visibility, not bool, so it can feed an element's Visibility
            // directly. It starts as Collapsed, which hides that element and frees its layout
            // space.
            IsCustomProperty = DependencyProperty.Register(StringTable.Get(31472), typeof(Visibility), typeof(TextCheckBox), new PropertyMetadata(Visibility.Collapsed));
            // The CustomText default is read from StringTable once, when the static constructor
            // runs on first use of the type, and every instance shares it.
            CustomTextProperty = DependencyProperty.Register(StringTable.Get(31492), typeof(string), typeof(TextCheckBox), new PropertyMetadata(StringTable.Get(31516)));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TextCheckBox), new FrameworkPropertyMetadata(typeof(TextCheckBox)));
        }

        public string TopText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string)GetValue(TopTextProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(TopTextProperty, value);
            }
        }

        public string BottomText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string)GetValue(BottomTextProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(BottomTextProperty, value);
            }
        }

        public Visibility IsCustom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (Visibility)GetValue(IsCustomProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(IsCustomProperty, value);
            }
        }

        public string CustomText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string)GetValue(CustomTextProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(CustomTextProperty, value);
            }
        }
    }
}
