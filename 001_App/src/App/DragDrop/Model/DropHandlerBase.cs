using System.Collections;
using System.Windows;

namespace App.DragDrop.Model
{
    /// <summary>
    /// Moves the dragged item from its list to the drop position.
    /// </summary>
    public class DropHandlerBase
    {
        public virtual void DragOver(IDragItem args)
        {
            args.SetEffects(args.GetTargetItems() != null ? DragDropEffects.Move : DragDropEffects.None);
        }

        public virtual void Drop(IDragItem args)
        {
            IList target = args.GetTargetItems();
            if (target == null)
            {
                return;
            }
            int index = args.GetInsertIndex();
            IList source = args.GetSource().GetGroupItems() as IList;
            int oldIndex = source?.IndexOf(args.Data) ?? -1;
            if (oldIndex >= 0)
            {
                source.RemoveAt(oldIndex);
                // Removing first from the same list shifts the later slots down by one.
                if (source == target && oldIndex < index)
                {
                    index--;
                }
            }
            target.Insert(System.Math.Min(index, target.Count), args.Data);
        }
    }
}
