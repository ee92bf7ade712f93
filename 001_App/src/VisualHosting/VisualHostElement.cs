/*
 * Wraps one Visual as a FrameworkElement so that it can sit in an element tree, and reports that
 * visual as its only child, at index 0.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace VisualHosting
{
    public class VisualHostElement : FrameworkElement
    {
        private Visual hostedVisual;

        public VisualHostElement(Visual visual)
        {
            if (visual == null)
            {
                // A null visual is rejected with an ArgumentException whose message comes from the
                // string table.
                throw new ArgumentException(ResourceStrings.StringTable.dlkG5CVw4QA(1876));
            }
            hostedVisual = visual;
            // Registering the visual as a child is what lets WPF render it and route input to it
            // through this element.
            this.AddVisualChild(visual);
        }

        protected override Visual GetVisualChild(int index)
        {
            if (index != 0)
            {
                return null;
            }
            return hostedVisual;
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }
    }
}
