using System.Windows;
using UserInfoEditor;

namespace App.UserInfo;

/// <summary>
/// Represent the user information window.
/// </summary>
public partial class UserInfoWindow : Window
{
    /// <summary>
    /// Initialize a <see cref="UserInfoWindow"/> instance.
    /// </summary>
    public UserInfoWindow()
    {
        InitializeComponent();
        // The view model is assigned after InitializeComponent, so bindings resolve against a
        // fresh editor per window.
        this.DataContext = new UserInfoEditViewModel();
        System.Windows.Data.BindingOperations.SetBinding(this, WindowDialog.CloseWindowBehavior.CloseWindowProperty, new System.Windows.Data.Binding("Closed"));
    }
}
