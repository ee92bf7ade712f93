using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CyneBex.Controls.ColorPicker
{
    /// <summary>
    /// A button filled with SelectedColor; a click lets the user pick another in the system colour
    /// dialog.
    /// </summary>
    public class ColorPicker : Button
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(nameof(SelectedColor), typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Transparent, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ColorPicker)d).Background = new SolidColorBrush((Color)e.NewValue)));

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        protected override void OnClick()
        {
            base.OnClick();
            using (var dialog = new System.Windows.Forms.ColorDialog { Color = System.Drawing.Color.FromArgb(SelectedColor.A, SelectedColor.R, SelectedColor.G, SelectedColor.B) })
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    SelectedColor = Color.FromArgb(dialog.Color.A, dialog.Color.R, dialog.Color.G, dialog.Color.B);
                }
            }
        }
    }
}
