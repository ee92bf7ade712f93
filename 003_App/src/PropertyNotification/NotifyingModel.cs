using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace PropertyNotification
{
	/// <summary>A bindable model: raises PropertyChanged for the property a lambda names.</summary>
	public class NotifyingModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public void RaisePropertyChanged<T>(Expression<Func<T>> property)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
		}
	}
}
