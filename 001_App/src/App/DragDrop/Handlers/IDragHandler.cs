using System;
using App.DragDrop.Model;

namespace App.DragDrop.Handlers
{
    /// <summary>
    /// What a drag source does while its items are dragged and dropped.
    /// </summary>
    public interface IDragHandler
    {
        void DragEnter(IDragSource source);

        bool CanDrop(IDragSource source);

        void Drop(IDragItem item);

        void DragLeave();

        bool HandleError(Exception exception);
    }
}
