/*
 * A radio button that carries the same four dependency properties as the check box variant: two
 * text lines, a custom text, and a Visibility value for the custom part. The static constructor
 * registers them with this type as owner and moves the default style key here, so a style keyed by
 * TextRadioButton supplies the visuals. There are no change callbacks; the values are only stored
 * for bindings.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using ResourceStrings;

namespace TextRadioButtons
{
    public class TextRadioButton : RadioButton
    {
        public static readonly DependencyProperty TopTextProperty;

        public static readonly DependencyProperty BottomTextProperty;

        public static readonly DependencyProperty IsCustomProperty;

        public static readonly DependencyProperty CustomTextProperty;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextRadioButton()
        {
            // Nulling FocusVisualStyle removes the dashed rectangle WPF would draw around the
            // button on keyboard focus.
            base.FocusVisualStyle = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static TextRadioButton()
        {
            // The same StringTable indices as in TextCheckBox are used. This works because each
            // registration is scoped to its owner type, so equal names on two types do not clash.
            TopTextProperty = DependencyProperty.Register(StringTable.Get(31430), typeof(string), typeof(TextRadioButton), new PropertyMetadata(""));
            BottomTextProperty = DependencyProperty.Register(StringTable.Get(31448), typeof(string), typeof(TextRadioButton), new PropertyMetadata(""));
            // IsCustom holds a Visibility and defaults to Collapsed. Setting it to Visible is what
            // reveals an element bound to it.
            IsCustomProperty = DependencyProperty.Register(StringTable.Get(31472), typeof(Visibility), typeof(TextRadioButton), new PropertyMetadata(Visibility.Collapsed));
            // The CustomText default is fetched from StringTable a single time during type
            // initialisation and shared by all instances until one sets its own value.
            CustomTextProperty = DependencyProperty.Register(StringTable.Get(31492), typeof(string), typeof(TextRadioButton), new PropertyMetadata(StringTable.Get(31516)));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TextRadioButton), new FrameworkPropertyMetadata(typeof(TextRadioButton)));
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
