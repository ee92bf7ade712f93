/*
 * Hosts a tree whose selection drives a menu editor view model. The control creates that view
 * model as its own DataContext and passes each selection change to it.
 */
using MenuEditor;
using SystemItems;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace App.Selection;

/// <summary>
/// Represent a tree selection control.
/// </summary>
public partial class TreeSelectionControl : UserControl
{
    private MenuEditorViewModel _vm;

    /// <summary>
    /// Initalize a <see cref="TreeSelectionControl"/> instance
    /// </summary>
    public TreeSelectionControl()
    {
        this.InitializeComponent();
        _vm = new();
        this.DataContext = _vm;
    }

    private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        // Queued at Background priority, so SetCurrentMenu runs after the selection change
        // finishes; a selection that is not a SystemMenuItem arrives as null.
        this.Dispatcher.BeginInvoke(DispatcherPriority.Background,
            new Action(() =>
            {
                SystemMenuItem sel = (sender as TreeView).SelectedItem as SystemMenuItem;
                _vm.SetCurrentMenu(sel);
            }));
    }
}
