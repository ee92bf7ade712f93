/*
 * Keeps an attached Password string and a PasswordBox's Password in sync both ways. Setting the
 * attached value writes it into the box; typing raises PasswordChanged, which writes the box's
 * text back. A private IsUpdating flag marks that write-back so the change callback does not copy
 * the same value into the box again. The PasswordChanged handler is only subscribed inside the
 * change callback, so the attached value must change at least once before typing is reported.
 */
namespace Ui.Security;

using System.Windows;


public static class PasswordBoxHelper
{
	public static readonly DependencyProperty PasswordProperty = DependencyProperty.RegisterAttached("Password", typeof(string), typeof(PasswordBoxHelper), new FrameworkPropertyMetadata(string.Empty, OnPasswordPropertyChanged));
	static readonly DependencyProperty IsUpdatingProperty = DependencyProperty.RegisterAttached(nameof(IsUpdatingProperty), typeof(bool), typeof(PasswordBoxHelper));

	public static string GetPassword(DependencyObject dp)
	{
		return (string)dp.GetValue(PasswordProperty);
	}
	public static void SetPassword(DependencyObject dp, string value)
	{
		dp.SetValue(PasswordProperty, value);
	}
	static bool GetIsUpdating(DependencyObject element)
	{
		return (bool)element.GetValue(IsUpdatingProperty);
	}
	static void SetIsUpdating(DependencyObject element, bool value)
	{
		element.SetValue(IsUpdatingProperty, value);
	}
	static void OnPasswordPropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs args)
	{
		var passwordBox = element as System.Windows.Controls.PasswordBox;
		// Detaching first keeps the assignment below from raising OnPasswordChanged, and
		// reattaching afterwards leaves exactly one subscription.
		passwordBox.PasswordChanged -= OnPasswordChanged;
		if (!GetIsUpdating(passwordBox))
		{
			passwordBox.Password = (string)args.NewValue;
		}
		passwordBox.PasswordChanged += OnPasswordChanged;
		return;
	}
	static void OnPasswordChanged(object sender, RoutedEventArgs args)
	{
		var passwordBox = sender as System.Windows.Controls.PasswordBox;
		// While the flag is true, the resulting OnPasswordPropertyChanged call skips reassigning
		// Password, which would move the caret.
		SetIsUpdating(passwordBox, true);
		SetPassword(passwordBox, passwordBox.Password);
		SetIsUpdating(passwordBox, false);
		return;
	}
}
