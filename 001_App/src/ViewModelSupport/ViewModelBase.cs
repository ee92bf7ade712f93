using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace ViewModelSupport
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged by name or by a property expression.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        protected void OnPropertyChanged(string propertyName) => RaisePropertyChanged(propertyName);

        protected void OnPropertyChanged<T>(Expression<Func<T>> property) => RaisePropertyChanged(property);

        protected void NotifyPropertyChanged<T>(Expression<Func<T>> property) => RaisePropertyChanged(property);

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
