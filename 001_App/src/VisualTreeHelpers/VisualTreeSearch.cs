using System.Windows;
using System.Windows.Media;
using DisplayExtensions;

namespace VisualTreeHelpers
{
    public static class VisualTreeSearch
    {
        public static T FindAncestor<T>(DependencyObject element) => element.FindAncestor<T>();

        /// <summary>
        /// The first descendant of the given type, searched depth first; null when there is none.
        /// </summary>
        public static T FindChildOfType<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? FindChildOfType<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
