// Stand-in for the outside WPF drag-and-drop library (namespace Utils): the two drop adorner types
// ItemTypes2 hands to DragOver. Own code: a frame round the target item, a line at the insert position.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Utils
{
    public abstract class DropTargetAdorner : Adorner
    {
        protected DropTargetAdorner(UIElement adornedElement, IDropInfo dropInfo) : base(adornedElement)
        {
            DropInfo = dropInfo;
            IsHitTestVisible = false;
        }

        public IDropInfo DropInfo { get; }

        protected static readonly Pen DropPen = new Pen(SystemColors.HighlightBrush, 2);

        protected Rect BoundsOf(UIElement element)
        {
            return element.TransformToVisual(AdornedElement).TransformBounds(new Rect(element.RenderSize));
        }
    }

    /// <summary>Frames the item the data is dropped into.</summary>
    public class ContainerDropAdorner : DropTargetAdorner
    {
        public ContainerDropAdorner(UIElement adornedElement, IDropInfo dropInfo) : base(adornedElement, dropInfo)
        {
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (DropInfo.VisualTargetItem != null)
            {
                drawingContext.DrawRectangle(null, DropPen, BoundsOf(DropInfo.VisualTargetItem));
            }
        }
    }

    /// <summary>Draws a line where the data is inserted: above the item at the insert index, or below the last.</summary>
    public class InsertDropAdorner : DropTargetAdorner
    {
        public InsertDropAdorner(UIElement adornedElement, IDropInfo dropInfo) : base(adornedElement, dropInfo)
        {
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var itemsControl = DropInfo.VisualTarget as ItemsControl;
            if (itemsControl == null || itemsControl.Items.Count == 0) return;
            int index = DropInfo.InsertIndex;
            bool after = index >= itemsControl.Items.Count;
            var container = itemsControl.ItemContainerGenerator.ContainerFromIndex(after ? itemsControl.Items.Count - 1 : index) as UIElement;
            if (container == null) return;
            var bounds = BoundsOf(container);
            double y = after ? bounds.Bottom : bounds.Top;
            drawingContext.DrawLine(DropPen, new Point(bounds.Left, y), new Point(bounds.Right, y));
        }
    }
}
