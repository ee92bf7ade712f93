using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

/// <summary>
/// Base of the settings objects that views bind to: raises PropertyChanged for a named setting.
/// </summary>
public class SettingsBase : INotifyPropertyChanged
{
	public event PropertyChangedEventHandler PropertyChanged;

	protected void OnPropertyChanged(string propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	protected void NotifyPropertyChanged(string propertyName) => OnPropertyChanged(propertyName);

	protected void RaisePropertyChanged<T>(Expression<Func<T>> property) => OnPropertyChanged(((MemberExpression)property.Body).Member.Name);

	protected void NotifyPropertyChanged<T>(Expression<Func<T>> property) => RaisePropertyChanged(property);

	/// <summary>
	/// Stores a changed value and tells the views; an unchanged value raises nothing.
	/// </summary>
	protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
	{
		if (EqualityComparer<T>.Default.Equals(field, value))
		{
			return;
		}
		field = value;
		OnPropertyChanged(propertyName);
	}
}
