using System.Drawing;
using System.Drawing.Imaging;
using ImageFilters;
using Xunit;

namespace Tests.Common
{
	public class BitmapColorizerTests
	{
		[Fact]
		public void TintScalesTheColourByThePixelLuminance()
		{
			using (var source = new Bitmap(2, 1, PixelFormat.Format32bppArgb))
			{
				source.SetPixel(0, 0, Color.White);
				source.SetPixel(1, 0, Color.Black);
				using (Bitmap tinted = BitmapColorizer.Tint(source, Color.FromArgb(200, 100, 0)))
				{
					Assert.Equal(Color.FromArgb(255, 197, 98, 0), tinted.GetPixel(0, 0));
					Assert.Equal(Color.FromArgb(255, 0, 0, 0), tinted.GetPixel(1, 0));
					Assert.Equal(Color.White.ToArgb(), source.GetPixel(0, 0).ToArgb());
				}
			}
		}
	}
}
