/*
 * Converts a TreeViewItem into a left margin proportional to its nesting depth. The GetDepth
 * extension counts ancestor items by walking up the visual tree and stops at the owning TreeView.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TreeViewExtensions2;

namespace TreeIndentConverters
{
    public class TreeViewIndentConverter : IValueConverter
    {
        public double Length { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TreeViewItem item = value as TreeViewItem;
            if (item != null)
            {
                // With Length 19 and an item nested two levels below a top-level item, the margin
                // is Thickness(38, 0, 0, 0).
                return new Thickness(Length * item.GetDepth(), 0, 0, 0);
            }
            // Anything that is not a TreeViewItem, including null, gets a zero margin.
            return new Thickness(0);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}

namespace TreeViewExtensions2
{
    using System.Windows.Controls;
    using System.Windows.Media;

    public static class TreeViewExtensions3
    {
        public static int GetDepth(this TreeViewItem item)
        {
            TreeViewItem parent;
            // The body returns on its first pass, so this acts as an if. The depth is one more
            // than the parent's, and the recursion ends at a top-level item, which has depth 0.
            while ((parent = GetParentItem(item)) != null)
            {
                return GetDepth(parent) + 1;
            }
            return 0;
        }
        private static TreeViewItem GetParentItem(TreeViewItem item)
        {
            DependencyObject dependencyObject = (item != null) ? VisualTreeHelper.GetParent(item) : null;
            // Visuals between items, such as panels and presenters, are skipped; reaching a
            // TreeView or the top of the tree yields null.
            while (dependencyObject != null && !(dependencyObject is TreeViewItem) && !(dependencyObject is TreeView))
            {
                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }
            return dependencyObject as TreeViewItem;
        }
    }
}
