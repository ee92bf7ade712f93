/*
 * A user control that shows a generated code as a picture and replaces it when pressed. A mouse
 * press, a call to Regenerate, or a change of IsNewCode asks the control's CaptchaImage for new
 * text and stores it in Code. The Code change callback then renders that text to a stream, decodes
 * it into the imageCode element and sizes the control to the image height. Setting Code from
 * outside takes the same rendering path, so Code drives what is shown.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Captcha;
using ResourceStrings;

namespace QrCodeControls
{
    public partial class QrCodeView : UserControl
    {
        /// <summary>
        /// One generator per control, built with 4 and the Digits style. It produces the text and
        /// also draws it.
        /// </summary>
        private CaptchaImage captchaImage;

        public static readonly DependencyProperty CodeProperty;

        public static readonly DependencyProperty IsNewCodeProperty;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public QrCodeView()
        {
            InitializeComponent();
            captchaImage = new CaptchaImage(4, CaptchaImage.CaptchaStyle.Digits);
            // PreviewMouseDown tunnels down from the root, so a press anywhere on the control, the
            // image included, reaches this handler before child elements see it.
            PreviewMouseDown += new MouseButtonEventHandler(OnPreviewMouseDown);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Regenerate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Regenerate()
        {
            // Assigning Code is what triggers drawing: the property callback OnCodeChanged calls
            // LoadImage with the new text.
            Code = captchaImage.GenerateText();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadImage(string text)
        {
            // A null or empty code blanks the image and returns early, leaving the control's
            // current Height unchanged.
            if (string.IsNullOrEmpty(text))
            {
                imageCode.Source = null;
                return;
            }
            global::System.IO.Stream stream = captchaImage.RenderToStream(text);
            imageCode.Source = (ImageSource)global::System.Windows.Media.Imaging.BitmapFrame.Create(stream);
            // The decoded frame's height, in device-independent units, becomes the control height
            // so the control fits the picture.
            base.Height = imageCode.Source.Height;
        }

        public string Code
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string)GetValue(CodeProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(CodeProperty, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnCodeChanged(global::System.Windows.DependencyObject d, global::System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // The values are compared as objects, so a reload is skipped only when the new value
            // is the same reference as the old one.
            if (e.NewValue != e.OldValue)
            {
                object newValue = e.NewValue;
                (d as QrCodeView)?.LoadImage(newValue as string);
            }
        }

        /// <summary>
        /// This runs on every flip of IsNewCode, from false to true and from true to false, so
        /// toggling the property either way requests a fresh code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnIsNewCodeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as QrCodeView)?.Regenerate();
        }

        public bool IsNewCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (bool)GetValue(IsNewCodeProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(IsNewCodeProperty, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static QrCodeView()
        {
            // Code starts as null, so no image is shown until Regenerate runs or Code is set.
            // IsNewCode starts as false.
            CodeProperty = DependencyProperty.Register(StringTable.Get(31660), typeof(string), typeof(QrCodeView), new PropertyMetadata(null, OnCodeChanged));
            IsNewCodeProperty = DependencyProperty.Register(StringTable.Get(31672), typeof(bool), typeof(QrCodeView), new PropertyMetadata(false, OnIsNewCodeChanged));
        }
    }
}
