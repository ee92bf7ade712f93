/*
 * A drag handler that, on drag enter, stores the source's grouped items in its Data and allows
 * copy or move only when Data is set. Every other member accepts the drop or does nothing.
 */
using System;
using System.IO;
using System.Linq;
using App.DragDrop.Handlers;
using App.DragDrop.Model;
using App.DragDrop.Contracts;

namespace DropHandling
{
    public class DataDropTarget : IDragHandler
    {
        public virtual void DragEnter(IDragSource source) 
        {
            // GetGroupItems is enumerated once here and again below, so both reads must see the
            // same items.
            int count = source.GetGroupItems().Cast<object>().Count();
            if (count == 1)
            {
                source.Data = source.GetGroupItems().Cast<object>().First();
            }
            else if (count > 1)
            {
                source.Data = DataObjectFactory.Create(source.GetGroupItems());
            }
            // With zero items Data is left as it was, so the allowed effects then depend on that
            // earlier value.
            source.SetAllowedEffects((source.Data != null) ? System.Windows.DragDropEffects.Copy | System.Windows.DragDropEffects.Move : System.Windows.DragDropEffects.None);
        }
        public virtual bool CanDrop(IDragSource source) { return true; }
        public virtual void Drop(IDragItem item) { }
        public virtual void DragLeave() { }
        public virtual bool HandleError(Exception exception) { return false; }
    }
}
