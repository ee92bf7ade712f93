/*
 * Turns a boolean binding value into display text, with false giving one string-table entry and
 * true another. The conversion is one-way, since ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace Converters.Bool
{
	public class BoolToTextConverter : IValueConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value is unboxed directly, so the binding source must supply a bool.
			if (!(bool)value)
			{
				return ResourceStrings.StringTable.GetString(36342);
			}
			return ResourceStrings.StringTable.GetString(36468);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
