/*
 * Shows a separate UI element as a drag visual over an adorned element, shifted by an offset that
 * callers update as the pointer moves. The constructor adds the adorner to the adorned element's
 * adorner layer at once, so it is visible from creation. Each SetOffset that changes the value
 * asks the layer to update, which re-reads GetDesiredTransform. Detach removes it from the same
 * layer. Hit testing is off, so the visual never sits between the pointer and the real drop
 * target.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace App.Adorners
{
    class DragAdorner : Adorner
    {
        private DragDropEffects m_DragDropEffect;
        private readonly AdornerLayer m_AdornerLayer;
        private readonly UIElement m_AdornerUIElement;
        private Point m_OffsetPosition;

        public DragAdorner(
            UIElement adornedElement, UIElement adornerUI, DragDropEffects dragDropEffect = DragDropEffects.None) : base(adornedElement)
        {
            m_AdornerLayer = AdornerLayer.GetAdornerLayer(adornedElement);
            m_AdornerLayer.Add(this);
            m_AdornerUIElement = adornerUI;
            // With hit testing off, mouse and drop events pass through the drag visual to the
            // elements underneath.
            IsHitTestVisible = false;
            SetEffects(dragDropEffect);
        }

        public DragDropEffects GetEffects()
        {
            return m_DragDropEffect;
        }

        private void SetEffects(DragDropEffects value)
        {
            m_DragDropEffect = value;
        }

        public Point GetOffset()
        {
            return m_OffsetPosition;
        }

        public void SetOffset(Point value)
        {
            // Skipping unchanged offsets avoids a layer update on every mouse move that does not
            // actually move the visual.
            if (m_OffsetPosition != value)
            {
                m_OffsetPosition = value;
                m_AdornerLayer.Update(AdornedElement);
            }
        }

        public void Detach()
        {
            m_AdornerLayer.Remove(this);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            m_AdornerUIElement.Arrange(new Rect(finalSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            // The offset is shifted 4 units up and left; an offset of (100, 50) places the
            // visual's origin at (96, 46).
            result.Children.Add(new TranslateTransform(GetOffset().X - 4, GetOffset().Y - 4));
            return result;
        }

        /// <summary>
        /// There is exactly one visual child, so the index is ignored.
        /// </summary>
        protected override Visual GetVisualChild(int index) => m_AdornerUIElement;

        protected override Size MeasureOverride(Size constraint)
        {
            m_AdornerUIElement.Measure(constraint);
            return m_AdornerUIElement.DesiredSize;
        }

        protected override int VisualChildrenCount => 1;
    }
}
