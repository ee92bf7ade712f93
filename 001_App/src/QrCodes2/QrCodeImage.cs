/*
 * Holds the settings for one QR code image as plain properties: error-correction level, text,
 * content, an icon bitmap with its size, and foreground and background colors. Nothing here
 * renders a code; it only stores values for other code to read.
 */
using QRCoder;
using System.Drawing;
using System.IO.Compression;

namespace QrCodes2
{
    public class QrCodeImage
    {
        private QRCodeGenerator.ECCLevel eccLevel;
        private string text;
        private string content;
        private Size iconSize;
        private Bitmap iconImg;
        private Color background;
        
        public string Content
        {
            get { return content; }
            set { content = value; }
        }
        
        public Color Background
        {
            get { return background; }
            set { background = value; }
        }
        
        public Color Foreground
        {
            get; set;
        }
        
        /// <summary>
        /// Defaults are a 20 by 20 icon size, a white background and a black foreground. EccLevel
        /// keeps the enum's default value, and Text, Content and Image stay null until they are
        /// set.
        /// </summary>
        public QrCodeImage()
        {
            Size = new Size(20, 20);
            Background = Color.White;
            Foreground = Color.Black;
        }
        
        public QRCodeGenerator.ECCLevel EccLevel
        {
            get
            {
                return eccLevel;
            }
            set
            {
                eccLevel = value;
            }
        }
        
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
        
        /// <summary>
        /// Reads and writes the iconSize field, which is the value the constructor sets to 20 by
        /// 20.
        /// </summary>
        public Size Size
        {
            get
            {
                return iconSize;
            }
            set
            {
                iconSize = value;
            }
        }
        
        public Bitmap Image
        {
            get
            {
                return iconImg;
            }
            set
            {
                iconImg = value;
            }
        }
    }
}
