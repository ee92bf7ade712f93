/*
 * Renumbers Index for the children of the dragged group's parent and the drop target's parent,
 * then calls the optional constructor callback.
 */
using System;
using App.DragDrop.Model;
using DropHandling;
using GroupItems;

namespace CyneBex.ViewModel
{
    // This drag handler is used to reset indices after a
    // drag/drop operation has taken place
    public class OwnerDragHandler : DataDropTarget
    {
        /// <summary>
        /// Callback run after each drop's renumbering; may be null.
        /// </summary>
        Action done;
        public OwnerDragHandler(Action a)
        {
            done = a;
        }
        public override void Drop(IDragItem a)
        {
            MenuGroup source = a.SourceObject() as MenuGroup;
            MenuGroup target = a.Data as MenuGroup;

            // Numbering starts at 1 in collection order, so three children get 1, 2, 3.
            int i = 0;
            foreach (MenuGroup c in source.GetParent().Children)
            {
                i++;
                c.Index = i;
            }

            // If both groups share a parent, this repeats the same numbering.
            i = 0;
            foreach (MenuGroup c in target.GetParent().Children)
            {
                i++;
                c.Index = i;
            }
            if(done!=null)
            {
                done();
            }
        }
    }
}
