using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

/// <summary>
/// A ring that fills with the progress of its data context (Percent, 0 to 1) and shows its
/// PercentStr in the middle.
/// </summary>
public class CircleProgress : Grid
{
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double), typeof(CircleProgress), new PropertyMetadata(0.0, (d, e) => ((CircleProgress)d).Draw()));

    private const double Thickness = 6;

    private readonly System.Windows.Shapes.Path arc = new System.Windows.Shapes.Path { Stroke = Brushes.DodgerBlue, StrokeThickness = Thickness };

    public double Value
    {
        get => (double)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public CircleProgress()
    {
        Width = 120;
        Height = 120;
        var text = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        text.SetBinding(TextBlock.TextProperty, new Binding("PercentStr"));
        Children.Add(new Ellipse { Stroke = Brushes.LightGray, StrokeThickness = Thickness });
        Children.Add(arc);
        Children.Add(text);
        SetBinding(ValueProperty, new Binding("Percent"));
    }

    private void Draw()
    {
        double radius = (Width - Thickness) / 2;
        double angle = Math.Max(0, Math.Min(Value, 0.9999)) * 2 * Math.PI;
        var center = new Point(Width / 2, Height / 2);
        var figure = new PathFigure { StartPoint = new Point(center.X, center.Y - radius) };
        var end = new Point(center.X + radius * Math.Sin(angle), center.Y - radius * Math.Cos(angle));
        figure.Segments.Add(new ArcSegment(end, new Size(radius, radius), 0, angle > Math.PI, SweepDirection.Clockwise, true));
        arc.Data = new PathGeometry(new[] { figure });
    }
}
