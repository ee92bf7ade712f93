using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

namespace ToastWindows
{
    /// <summary>
    /// A borderless note showing its view model's Text; it closes itself after the given seconds.
    /// </summary>
    public class ToastWindow : Window
    {
        public ToastWindow(double durationSeconds)
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            Topmost = true;
            var text = new TextBlock { Margin = new Thickness(20, 12, 20, 12) };
            text.SetBinding(TextBlock.TextProperty, new Binding("Text"));
            Content = text;
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(durationSeconds) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Close();
            };
            Loaded += (s, e) => timer.Start();
        }
    }
}
