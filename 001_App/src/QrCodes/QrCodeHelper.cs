/*
 * Renders text as a QR code bitmap with QRCoder, with a resource image as centre icon and an
 * optional JPEG copy saved to the path in Text.
 */
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Drawing.Imaging;
using QRCoder;
using QrCodes2;

namespace QrCodes;

internal class QrCodeHelper
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Bitmap CreateTextQrCode(string content, Color foreground = default)
	{
		// The image's own foreground is kept unless the caller passes a colour.
		var qR = new QrCodeImage();
		if (!foreground.IsEmpty)
		{
			qR.Foreground = foreground;
		}
		qR.Image = CyneBex.Properties.Resources.msRhH8feaF();
		// Width is passed to GetGraphic as the icon size percent, so the icon covers 10 percent of
		// the code.
		qR.Size = new Size(10, 10);
		qR.Content = content;
		return RenderQrCode(qR);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Bitmap RenderQrCode(QrCodeImage image)
	{
		string content = image.Content;
		QRCodeGenerator.ECCLevel eccLevel = image.EccLevel;
		using QRCodeGenerator qRCodeGenerator = new QRCodeGenerator();
		using QRCodeData data = qRCodeGenerator.CreateQrCode(content, eccLevel, false, false, QRCodeGenerator.EciMode.Default, -1);
		using QRCode renderer = new QRCode(data);
		// Five pixels per module: a 25-module code plus its four-module quiet zone on each side
		// gives 33 × 5 = 165 pixels square.
		Bitmap bitmap = renderer.GetGraphic(5, image.Foreground, image.Background, image.Image, image.Size.Width, 5, true);
		if (!string.IsNullOrEmpty(image.Text))
		{
			bitmap.Save(image.Text, ImageFormat.Jpeg);
		}
		return bitmap;
	}
}
