using System.Collections;
using System.Windows;
using App.Flags.Keys;

namespace App.DragDrop.Model
{
    /// <summary>
    /// A drop in progress: the dragged data, where the drag came from and where it is dropped.
    /// </summary>
    public interface IDragItem
    {
        object Data { get; }

        object GetData();

        IDragSource GetSource();

        object SourceObject();

        UIElement GetSourceElement();

        object GetDropItemData();

        IList GetTargetItems();

        int GetInsertIndex();

        DragKeyStates GetDraggedKey();

        void SetEffects(DragDropEffects effects);
    }
}
