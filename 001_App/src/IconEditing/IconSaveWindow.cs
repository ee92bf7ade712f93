using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace IconEditing
{
    /// <summary>
    /// Shows a picture and saves its centred square, at most 256 pixels, as an icon in the icon
    /// folder; the dialog result is true once saved.
    /// </summary>
    public class IconSaveWindow : Window
    {
        private readonly string imagePath;

        private string savedPath;

        public IconSaveWindow(string path)
        {
            imagePath = path;
            Title = Path.GetFileName(path);
            Width = 360;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Button save = new Button { Content = Localization2.UiStrings.sysBtnOk, Width = 80, Margin = new Thickness(8), HorizontalAlignment = HorizontalAlignment.Right };
            save.Click += (sender, e) => Save();
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(save, Dock.Bottom);
            panel.Children.Add(save);
            panel.Children.Add(new System.Windows.Controls.Image { Source = BitmapSourceFactory.Create(BitmapLoader.Load(path)), Margin = new Thickness(8) });
            Content = panel;
        }

        public string GetSavedPath() => savedPath;

        public string GetFilePath() => savedPath;

        private void Save()
        {
            using (Bitmap source = BitmapLoader.Load(imagePath))
            {
                int side = Math.Min(source.Width, source.Height);
                int size = Math.Min(side, 256);
                using (Bitmap square = new Bitmap(size, size))
                {
                    using (Graphics graphics = Graphics.FromImage(square))
                    {
                        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        graphics.DrawImage(source, new Rectangle(0, 0, size, size), new Rectangle((source.Width - side) / 2, (source.Height - side) / 2, side, side), GraphicsUnit.Pixel);
                    }
                    string path = Path.Combine(AppPathProvider.GetIconFolder(), Path.GetFileNameWithoutExtension(imagePath) + ".ico");
                    IconFileWriter.SaveBitmapAsIcon(square, path);
                    savedPath = path;
                }
            }
            DialogResult = true;
        }
    }
}
