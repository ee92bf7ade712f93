using System.Drawing;
using QrCodes;
using Xunit;

namespace Tests.Licence
{
	public class QrCodeTests
	{
		// Five pixels a module and a quiet zone of four modules: the finder square starts at pixel 20.
		[Fact]
		public void PayCodeIsDrawnInTheGivenColourOnWhite()
		{
			using (Bitmap code = QrCodeHelper.CreateTextQrCode("Images/making/weixin.png", Color.Blue))
			{
				Assert.Equal(code.Width, code.Height);
				Assert.Equal(0, code.Width % 5);
				Assert.Equal(Color.White.ToArgb(), code.GetPixel(2, 2).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), code.GetPixel(22, 22).ToArgb());
			}
		}

		// Without a colour the modules are drawn black.
		[Fact]
		public void DefaultColourDrawsBlackModules()
		{
			using (Bitmap code = QrCodeHelper.CreateTextQrCode("x"))
			{
				Assert.Equal(Color.Black.ToArgb(), code.GetPixel(22, 22).ToArgb());
			}
		}

		// An empty text is not refused: it gives the smallest code (21 modules and the quiet zone).
		[Fact]
		public void EmptyTextGivesTheSmallestCode()
		{
			using (Bitmap code = QrCodeHelper.CreateTextQrCode(""))
			{
				Assert.Equal((21 + 8) * 5, code.Width);
			}
		}
	}
}
