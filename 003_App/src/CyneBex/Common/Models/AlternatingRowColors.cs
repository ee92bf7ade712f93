namespace CyneBex.Common.Models
{
	/// <summary>
	/// The row colours of a list; each is a colour value or its "#AARRGGBB" text (as the settings
	/// file gives it back).
	/// </summary>
	public class AlternatingRowColors
	{
		public object AlternationEvenColor { get; set; }

		public object AlternationOddColor { get; set; }

		public object MouseOverColor { get; set; }

		public object MouseSelectedColor { get; set; }
	}
}
