using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

/// <summary>
/// Picks a colour from the named colours, shown as swatches; SelectedColor is the picked one.
/// </summary>
public class ColorPickerControl : UserControl
{
    public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color?), typeof(ColorPickerControl), new PropertyMetadata(null, OnSelectedColorChanged));

    public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent("SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color?>), typeof(ColorPickerControl));

    public ColorPickerControl()
    {
        WrapPanel panel = new WrapPanel();
        foreach (PropertyInfo property in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(Color)))
        {
            Color color = (Color)property.GetValue(null, null);
            Rectangle swatch = new Rectangle { Width = 20, Height = 20, Margin = new Thickness(2), Fill = new SolidColorBrush(color), Stroke = Brushes.Gray, ToolTip = property.Name };
            swatch.MouseLeftButtonUp += (sender, e) => SelectedColor = color;
            panel.Children.Add(swatch);
        }
        Content = new ScrollViewer { Content = panel, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
    }

    public Color? SelectedColor
    {
        get { return (Color?)GetValue(SelectedColorProperty); }
        set { SetValue(SelectedColorProperty, value); }
    }

    public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged
    {
        add { AddHandler(SelectedColorChangedEvent, value); }
        remove { RemoveHandler(SelectedColorChangedEvent, value); }
    }

    private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ColorPickerControl picker = (ColorPickerControl)d;
        picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color?>((Color?)e.OldValue, (Color?)e.NewValue, SelectedColorChangedEvent));
    }
}
