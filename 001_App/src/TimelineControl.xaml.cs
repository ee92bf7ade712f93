using System.Windows.Controls;

/// <summary>
/// Lists version entries, each as an expander with its tag and date over its notes.
/// </summary>
public partial class TimelineControl : ItemsControl
{
    public TimelineControl()
    {
        InitializeComponent();
    }
}
