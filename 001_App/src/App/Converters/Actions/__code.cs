using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using App.Colors;
using CyneBex.Common.Models;

namespace App.Converters.Actions
{
    /// <summary>
    /// Acts as a refresh trigger rather than producing a display value: every path returns null,
    /// and the only effect is a call to UpdateAllCheckedState on the list view model found in the
    /// first bound value.
    /// </summary>
    public class ActionMultiValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// Created on first read of Instance; the public setter can swap in another object, and
        /// later reads then return that object.
        /// </summary>
        private static ActionMultiValueConverter _instance;
        public static ActionMultiValueConverter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ActionMultiValueConverter();
                }
                return _instance;
            }
            set => _instance = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A values array with no elements throws here; a first element that is not a
            // RecordListViewModel skips the refresh and still yields null.
            RecordViews.RecordListViewModel recordList = values[0] as RecordViews.RecordListViewModel;
            if (recordList != null)
            {
                // The refresh runs only when checkState is exactly zero; any other state returns
                // at once with the same null result.
                if (recordList.checkState != 0)
                    return null;
                recordList.UpdateAllCheckedState();
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way only: any attempt to write back through this converter throws.
            throw new NotSupportedException();
        }
    }
}

namespace App.Converters.Defaults
{
    /// <summary>
    /// Passes non-null values through unchanged and maps null to DependencyProperty.UnsetValue, so
    /// an empty source lets WPF use the binding's FallbackValue or the target property's default
    /// instead of assigning null.
    /// </summary>
    public class DefaultValueConverter : IValueConverter
    {
        private static DefaultValueConverter _instance;
        public static DefaultValueConverter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DefaultValueConverter();
                }
                return _instance;
            }
            set => _instance = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing tells the binding engine to leave the source untouched, so edits
            // on the target never flow back.
            return Binding.DoNothing;
        }
    }
}

namespace App.Converters.ColorHex
{
    /// <summary>
    /// Converts in both directions between a colour text and a WPF Color through ColorHelper: a
    /// null source shows as red, and a null target writes back an empty string.
    /// </summary>
    public class ColorHexConverter : IValueConverter
    {
        private static ColorHexConverter _instance;
        public static ColorHexConverter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ColorHexConverter();
                }
                return _instance;
            }
            set => _instance = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // ToString is applied first, so any object whose text ColorTranslator.FromHtml
                // accepts works, for example "#FF8000" or a named colour such as "Red".
                return ColorHelper.ParseHex(value.ToString());
            }
            return System.Windows.Media.Colors.Red;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast requires a boxed System.Windows.Media.Color; any other non-null type throws
            // InvalidCastException.
            if (value != null)
                return ColorHelper.ToHex((System.Windows.Media.Color)value);
            return "";
        }
    }
}

namespace App.Colors
{
    public class ColorHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Windows.Media.Color ParseHex(string value)
        {
            System.Drawing.Color c = ColorTranslator.FromHtml(value);
            // System.Drawing.Color and the WPF Color are separate types, so the four channels,
            // alpha included, are copied one by one.
            return System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToHex(System.Windows.Media.Color value)
        {
            // Builds "#AARRGGBB" with alpha first; for A=255, R=16, G=0, B=171 the result is
            // "#FF1000AB".
            StringBuilder sb = new StringBuilder();
            sb.Append("#");
            // Convert.ToString(byte, 16) gives lowercase digits with no leading zero, so each
            // channel is padded to two characters and upper-cased: 10 becomes "a", then "0a", then
            // "0A".
            sb.Append(Convert.ToString(value.A, 16).PadLeft(2, '0').ToUpper());
            sb.Append(Convert.ToString(value.R, 16).PadLeft(2, '0').ToUpper());
            sb.Append(Convert.ToString(value.G, 16).PadLeft(2, '0').ToUpper());
            sb.Append(Convert.ToString(value.B, 16).PadLeft(2, '0').ToUpper());
            return sb.ToString();
        }
    }
}

namespace App.Converters.Images
{
    /// <summary>
    /// Only a MenuGroup produces an image; null or any other type yields null. ToImageSource is
    /// static so that ImageMultiValueConverter can reuse the same logic.
    /// </summary>
    public class ImageConverter : IValueConverter
    {
        private static ImageConverter _instance;
        public static ImageConverter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ImageConverter();
                }
                return _instance;
            }
            set => _instance = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ToImageSource(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource ToImageSource(object value)
        {
            ImageSource imageSource = null;
            if (value == null)
                return imageSource;
            GroupItems.MenuGroup colorItem = value as GroupItems.MenuGroup;
            if (colorItem == null)
                return imageSource;
            // When VipEffect is set, the icon is drawn over the first illustration from the
            // current effect settings; otherwise the mapper supplies the group's usual image.
            if (colorItem.VipEffect)
            {
                // Only element [0] is used, so the settings must return at least one illustration
                // path or this line throws.
                string illustrationfile = VisualEffects.EffectState.GetEffectSettings().GetIllustrationFiles()[0];
                Bitmap bitmap = null;
                // The string is first tried as a path on disk; if no such file exists, the same
                // text is loaded as a resource name.
                if (File.Exists(illustrationfile))
                {
                    bitmap = BitmapFactory.FromFile(illustrationfile);
                }
                else
                {
                    bitmap = BitmapFactory.FromResource(illustrationfile);
                }
                // LoadIconBitmap combines the group with the loaded bitmap, and the resulting
                // System.Drawing bitmap is then converted into a WPF ImageSource.
                imageSource = BitmapSourceFactory.FromBitmap(MenuIcons.MenuIconMapper.LoadIconBitmap(colorItem, bitmap));
            }
            else
            {
                imageSource = MenuIcons.MenuIconMapper.GetGroupedItemImage(colorItem);
            }
            return imageSource;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

namespace App.Converters.MultiImages
{
    public class ImageMultiValueConverter : IMultiValueConverter
    {
        private static ImageMultiValueConverter _instance;
        public static ImageMultiValueConverter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ImageMultiValueConverter();
                }
                return _instance;
            }
            set => _instance = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the first bound value feeds the result; the other MultiBinding values serve
            // only to make WPF call Convert again when they change.
            return Images.ImageConverter.ToImageSource(value[0]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

namespace App.Converters.VisibilityIfEqual
{
    /// <summary>
    /// Compares text with the parameter: string.Equals(object) is true only when the parameter is a
    /// string with the same characters, so a value of 2 with parameter "2" is Visible but with a
    /// boxed int 2 is Collapsed.
    /// </summary>
    public class VisibilityIfEqualConverter : SingletonConverter<VisibilityIfEqualConverter>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;
            if (value != null && parameter != null && value.ToString().Equals(parameter))
            {
                result = Visibility.Visible;
            }
            return result;
        }
    }
}

namespace App.Converters.ReferenceEquality
{
    public class ReferenceEqualsConverter : SingletonConverter<ReferenceEqualsConverter>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both operands are typed object, so == compares references; two separately boxed ints
            // 5 give false even though their values are equal.
            return value == parameter;
        }
    }
}

namespace App.Converters.EmptyToVisibility
{
    /// <summary>
    /// Shows the element for null or empty text and collapses it for any non-empty text; "" gives
    /// Visible, while " " has length 1 and gives Collapsed.
    /// </summary>
    public class EmptyToVisibilityConverter : IValueConverter
    {
        private static EmptyToVisibilityConverter _instance;
        public static EmptyToVisibilityConverter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EmptyToVisibilityConverter();
                }
                return _instance;
            }
            set => _instance = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility result = Visibility.Visible;
            if (value == null)
            {
                return result;
            }
            return (!(value.ToString().Length > 0)) ? Visibility.Visible : Visibility.Collapsed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

namespace App.Converters.NonZeroVisibility
{
    /// <summary>
    /// Shared through GetInstance rather than a property; only EditMode values can make the element
    /// visible.
    /// </summary>
    public class NonZeroToVisibilityConverter : IValueConverter
    {
        private static NonZeroToVisibilityConverter _instance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NonZeroToVisibilityConverter GetInstance()
        {
            return _instance ?? (_instance = new NonZeroToVisibilityConverter());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;
            if (value is EditMode)
            {
                // The literal 0 converts implicitly to the enum, so the zero-valued EditMode
                // collapses and every other value shows; null and values of other types fall
                // through to Collapsed.
                result = (((EditMode)value == 0) ? Visibility.Collapsed : Visibility.Visible);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns false rather than throwing, so a two-way binding writes false back to the
            // source.
            return false;
        }
    }
}

namespace App.Converters.NotEqualsInt
{
    /// <summary>
    /// Yields true unless the value converts to the excluded integer, which is -1 until
    /// SetExcludedValue changes it; that field belongs to the instance, so changing it affects
    /// every binding that uses Instance.
    /// </summary>
    public class NotEqualsIntConverter : IValueConverter
    {
        private static NotEqualsIntConverter _instance;
        private int _excludedValue = -1;

        public static NotEqualsIntConverter Instance => _instance ?? (_instance = new NotEqualsIntConverter());

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetExcludedValue()
        {
            return _excludedValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetExcludedValue(int value)
        {
            _excludedValue = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }
            try
            {
                // Convert.ToInt32 accepts numeric text and numbers: "7" becomes 7 and gives true,
                // while 2.5 rounds to the even 2. Text such as "abc" throws FormatException, which
                // the catch turns into false.
                if (System.Convert.ToInt32(value) == GetExcludedValue())
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}

namespace App.Converters.Flags
{
    /// <summary>
    /// Maps one bit of a FlagSet enum to a bool, for example a checkbox. Convert stores the whole
    /// flag value in _flags, and ConvertBack edits that stored copy, so a write-back acts on
    /// whatever the most recent Convert call on this instance saw.
    /// </summary>
    public class FlagsConverter : SingletonConverter<FlagsConverter>
    {
        private FlagSet _flags;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Convert(object obj, Type targetType, object parameter, CultureInfo culture)
        {
            if (obj == null)
            {
                return false;
            }
            _flags = (FlagSet)obj;
            // The parameter must be a boxed FlagSet; null or any other type throws during the
            // cast.
            FlagSet flag = (FlagSet)parameter;
            return _flags.HasFlag(flag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ConvertBack(object obj, Type targetType, object parameter, CultureInfo culture)
        {
            // This cast runs before the null check, so a bad parameter throws even when obj is
            // null.
            FlagSet flag = (FlagSet)parameter;
            if (obj == null)
            {
                return Binding.DoNothing;
            }
            // Only a boxed true sets the bit; any other non-null value clears it. With stored A|B
            // and parameter B, unchecking returns A.
            if (obj.Equals(true))
            {
                _flags |= flag;
            }
            else
            {
                _flags &= ~flag;
            }
            return _flags;
        }
    }
}

namespace App.Converters.ResourceLookup
{
    public class ResourceLookupConverter : IValueConverter
    {
        /// <summary>
        /// Runs once, before first use of the type, and loads the language dictionary. On failure
        /// it shows a message box naming this class, reports the exception, and leaves the
        /// dictionary empty, so later lookups return null.
        /// </summary>
        static ResourceLookupConverter()
        {
            _langDictionary = new ResourceDictionary();
            try
            {
                _langDictionary.Source = new Uri("Resources/languages.xaml", UriKind.RelativeOrAbsolute);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("载入语言文件失败! 关联类:" + typeof(ResourceLookupConverter).FullName);
                Diagnostics2.ErrorReporter.Report(ex, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private static ResourceDictionary _langDictionary;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a MessageIcon; the enum member's name is used as the resource key.
            return Lookup((MessageEnums.MessageIcon)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Lookup(MessageEnums.MessageIcon value)
        {
            return FindResource(value.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FindResource(string reKey)
        {
            // Keys are copied and searched in order with an exact, case-sensitive comparison; a
            // non-string key in the dictionary makes the cast throw. On a match, text holds the
            // key itself; with no match, it is null, and that null is returned.
            string text = _langDictionary.Keys.Cast<string>().ToList().FirstOrDefault((string item) => item == reKey);
            if (!string.IsNullOrEmpty(text))
            {
                return _langDictionary[reKey].ToString();
            }
            return text;
        }
    }
}

namespace App.Converters.EqualityToBool
{
    /// <summary>
    /// Pairs a bool target with a chosen parameter value, as radio buttons do: Convert is true when
    /// the value's Equals accepts the parameter, so a boxed int 3 against the string "3" gives
    /// false.
    /// </summary>
    public class EqualityToBoolConverter : IValueConverter
    {
        private static EqualityToBoolConverter _instance;
        public static EqualityToBoolConverter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EqualityToBoolConverter();
                }
                return _instance;
            }
            set => _instance = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.Equals(parameter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true writes the parameter back to the source; false or null returns
            // DoNothing, so clearing one option does not overwrite the value another option set.
            return !(value == null || !value.Equals(true)) ? parameter : Binding.DoNothing;
        }
    }
}
