// Stand-in for the outside WPF drag-and-drop library (namespace Utils): the collection and selection
// helpers ItemDropHandler calls. Own code written from the callers.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Controls.Primitives;

namespace Utils
{
    public static class DropExtensions
    {
        /// <summary>The list behind a collection or behind a collection view; null when there is none.</summary>
        public static IList TryGetList(this IEnumerable enumerable)
        {
            var view = enumerable as ICollectionView;
            return view != null ? view.SourceCollection as IList : enumerable as IList;
        }

        /// <summary>The most derived type all the items share; null when there are no items.</summary>
        public static Type TryGetElementType(this IEnumerable enumerable)
        {
            Type common = null;
            foreach (var item in enumerable)
            {
                if (item == null) continue;
                var type = item.GetType();
                if (common == null)
                {
                    common = type;
                    continue;
                }
                while (!common.IsAssignableFrom(type))
                {
                    common = common.BaseType;
                }
            }
            return common;
        }

        public static void SetSelectedItem(this Selector selector, object item)
        {
            selector.SelectedItem = item;
        }
    }
}
