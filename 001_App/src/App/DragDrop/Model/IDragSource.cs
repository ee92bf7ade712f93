using System.Collections;
using System.Windows;

namespace App.DragDrop.Model
{
    /// <summary>
    /// Where a drag starts: the element and item under the mouse, the dragged items and the data
    /// that is dragged.
    /// </summary>
    public interface IDragSource
    {
        object Data { get; set; }

        IEnumerable GetGroupItems();

        void SetAllowedEffects(DragDropEffects effects);

        UIElement GetElement();

        object GetItem();
    }
}
