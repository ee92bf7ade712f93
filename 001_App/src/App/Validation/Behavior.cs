using System.Windows;

namespace App.Validation
{
    /// <summary>
    /// Base of a behavior that works on the one element it is attached to.
    /// </summary>
    public abstract class Behavior<T> where T : DependencyObject
    {
        private T associatedObject;

        public T GetAssociatedObject() => associatedObject;

        public void Attach(T element)
        {
            associatedObject = element;
            OnAttached();
        }

        protected virtual void OnAttached()
        {
        }
    }
}
