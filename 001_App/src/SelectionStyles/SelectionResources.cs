/*
 * Holds the brushes and border thickness used to draw a selection, built once in the static
 * constructor and shared by every user of these static fields.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace SelectionStyles
{
    internal static class SelectionResources
    {
        public static Brush SelectionBorderBrush;

        public static Thickness SelectionBorderThickness;

        public static Brush SelectionMaskBrush;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static SelectionResources()
        {
            SelectionBorderBrush = new SolidColorBrush(Color.FromArgb(255, 49, 106, 196));
            SelectionBorderThickness = new Thickness(2);
            // An alpha of 80 out of 255 gives black at about 31% opacity.
            SelectionMaskBrush = new SolidColorBrush(Color.FromArgb(80, 0, 0, 0));
        }
    }
}
