/*
 * Declares a string attached property that any WPF element can carry, read and written through the
 * static accessors below.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace Sorting
{
    public static class SortNameBehavior
    {
        /// <summary>
        /// Registered without metadata, so an element that never had it set reads null.
        /// </summary>
        public static readonly DependencyProperty SortNameProperty = DependencyProperty.RegisterAttached(ResourceStrings.StringTable.dlkG5CVw4QA(39592), typeof(string), typeof(SortNameBehavior));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSortName(DependencyObject dp)
        {
            return (string)dp.GetValue(SortNameProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetSortName(DependencyObject dp, string value)
        {
            dp.SetValue(SortNameProperty, value);
        }
    }
}
