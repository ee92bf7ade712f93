using System;
using System.Windows;
using ValidationRegistryStore;

namespace App.Session;

/// <summary>
/// Describes a windows instance.
/// </summary>
public partial class SessionWindow : Window
{
    /// <summary>
    /// Initalize a <see cref="SessionWindow" /> instance.
    /// </summary>
    public SessionWindow()
    {
        this.InitializeComponent();
    }

    protected override void OnClosed(EventArgs e)
    {
        // Messages are cleared on every close, so they never carry over into the next session
        // window.
        ValidationRegistry.GetMessages().Clear();
        base.OnClosed(e);
    }
}
