using System.Drawing;
using ColorNames;
using Xunit;

namespace Tests.Styles
{
	public class NearestColorFinderTests
	{
		[Theory]
		[InlineData(255, 0, 0, "Red")]
		[InlineData(0, 0, 0, "black")]
		[InlineData(255, 255, 255, "white")]
		[InlineData(250, 2, 1, "Red")]
		[InlineData(0, 0, 60, "-lighter(MidnightBlue)")]
		[InlineData(200, 0, 0, "-lighter(Firebrick)")]
		[InlineData(255, 255, 150, "-darker(Khaki)")]
		public void NamesTheNearestColour(int r, int g, int b, string expected)
		{
			Assert.Equal(expected, new NearestColorFinder().GetColorName(Color.FromArgb(r, g, b)));
		}
	}
}
