using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Captcha
{
    /// <summary>
    /// Makes the random text of a picture code and draws it as a PNG picture.
    /// </summary>
    public class CaptchaImage
    {
        public enum CaptchaStyle
        {
            Digits,
            Mixed
        }

        private const string DigitChars = "0123456789";

        // Letters that read like digits are left out of the mixed set.
        private const string MixedChars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";

        private readonly Random random = new Random();

        private readonly int length;

        private readonly CaptchaStyle style;

        public CaptchaImage(int length, CaptchaStyle style)
        {
            this.length = length;
            this.style = style;
        }

        public string GenerateText()
        {
            string chars = style == CaptchaStyle.Digits ? DigitChars : MixedChars;
            char[] text = new char[length];
            for (int i = 0; i < length; i++)
            {
                text[i] = chars[random.Next(chars.Length)];
            }
            return new string(text);
        }

        public Stream RenderToStream(string text)
        {
            MemoryStream stream = new MemoryStream();
            using (Bitmap bitmap = new Bitmap(text.Length * 18 + 10, 32))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold))
            {
                graphics.Clear(Color.White);
                for (int i = 0; i < 4; i++)
                {
                    graphics.DrawLine(Pens.Silver, random.Next(bitmap.Width), random.Next(bitmap.Height), random.Next(bitmap.Width), random.Next(bitmap.Height));
                }
                for (int i = 0; i < text.Length; i++)
                {
                    graphics.DrawString(text[i].ToString(), font, Brushes.DimGray, 5 + i * 18, random.Next(4));
                }
                bitmap.Save(stream, ImageFormat.Png);
            }
            stream.Position = 0;
            return stream;
        }
    }
}
