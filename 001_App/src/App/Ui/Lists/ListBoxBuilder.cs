/*
 * Builds three variants of a ListBox for the favorite schemes. Each one binds ItemsSource to
 * FavoriteSchemesCollection on whatever DataContext it inherits. They differ in style, grid
 * placement, margin and brushes.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.Ui.Lists
{
    public class ListBoxBuilder
    {
        internal static ListBox CreateSidebarList()
        {
            var favSchemesControl = new ListBox();

            favSchemesControl.SetBinding(ListBox.ItemsSourceProperty, new System.Windows.Data.Binding("FavoriteSchemesCollection"));
            // Row and column take effect only when the list is placed inside a Grid.
            favSchemesControl.SetValue(Grid.RowProperty, 0);
            favSchemesControl.SetValue(Grid.ColumnProperty, 2);
            // TryFindResource returns null for a missing key, and the as cast also gives null for
            // a non-SolidColorBrush, leaving BorderBrush null instead of throwing.
            favSchemesControl.BorderBrush = Application.Current.TryFindResource("ParentBackgroundColor") as System.Windows.Media.SolidColorBrush;
            // This is a dynamic reference, so opacity follows later changes to the MinOpacity
            // resource.
            favSchemesControl.SetResourceReference(UIElement.OpacityProperty, "MinOpacity");
            // FindResource throws if the style key is absent from the application resources.
            favSchemesControl.Style = (Style)Application.Current.FindResource("HorizontalFavSchemesListControl");

            return favSchemesControl;
        }

        internal static ListBox CreateDropTargetList()
        {
            var favSchemesControl = new ListBox();

            favSchemesControl.SetBinding(ListBox.ItemsSourceProperty, new System.Windows.Data.Binding("FavoriteSchemesCollection"));
            // Dropping is enabled only while the bound SortByHSL value is true.
            favSchemesControl.SetBinding(UIElement.AllowDropProperty, new System.Windows.Data.Binding("SortByHSL"));
            favSchemesControl.Background = System.Windows.Media.Brushes.Transparent;
            favSchemesControl.BorderBrush = System.Windows.Media.Brushes.Transparent;
            favSchemesControl.Style = (Style)Application.Current.FindResource("HorizontalFavSchemesContainer");

            return favSchemesControl;

        }

        /// <summary>
        /// The 5-unit left margin is the only spacing applied among the three variants.
        /// </summary>
        internal static ListBox CreateMarginedList()
        {
            var favSchemesControl = new ListBox()
            {
                Margin = new Thickness(5, 0, 0, 0)
            };

            favSchemesControl.SetBinding(ListBox.ItemsSourceProperty, new System.Windows.Data.Binding("FavoriteSchemesCollection"));
            favSchemesControl.SetValue(Grid.RowProperty, 0);
            favSchemesControl.SetValue(Grid.ColumnProperty, 2);
            favSchemesControl.Background = System.Windows.Media.Brushes.Transparent;
            favSchemesControl.BorderBrush = System.Windows.Media.Brushes.Transparent;
            favSchemesControl.Style = (Style)Application.Current.FindResource("VerticalFavSchemesListControl");

            return favSchemesControl;
        }
    }
}
