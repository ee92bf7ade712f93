using System;

namespace ByteFormatting
{
	public static class SizeFormatter
	{
		private static readonly string[] units = { "B", "KB", "MB", "GB", "TB" };

		/// <summary>
		/// A byte count in the largest unit that keeps it at 1 or more, e.g. 1536 with 1 decimal gives "1.5 KB".
		/// </summary>
		public static string FormatBytesAuto(decimal bytes, int decimals)
		{
			int unit = 0;
			while (Math.Abs(bytes) >= 1024m && unit < units.Length - 1)
			{
				bytes /= 1024m;
				unit++;
			}
			return Math.Round(bytes, decimals) + " " + units[unit];
		}
	}
}
