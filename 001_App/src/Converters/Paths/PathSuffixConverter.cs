/*
 * Builds a sibling file path by putting a string-table suffix between a file's base name and its
 * extension, in the same directory. The reverse conversion returns null.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace Converters.Paths
{
	public class PathSuffixConverter : IValueConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string text = value as string;
			// Null, empty, whitespace-only and non-string values all map to null.
			if (string.IsNullOrWhiteSpace(text))
			{
				return null;
			}
			// For "dir\clip.mp4" the parts are "dir", "clip" and ".mp4", so the result is dir\clip
			// plus the suffix plus .mp4.
			return Path.Combine(Path.GetDirectoryName(text), Path.GetFileNameWithoutExtension(text) + ResourceStrings.StringTable.GetString(36324) + Path.GetExtension(text));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
