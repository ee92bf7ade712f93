// Stand-in for the outside WPF drag-and-drop library (namespace Utils) that ItemDropHandler is built on;
// that library is not in these sources nor in the package list. Written from the callers: only what
// App/DragDrop/ItemDropHandler.cs and App/ItemTypes/ItemTypes2.cs use.
using System;
using System.Collections;
using System.Windows;

namespace Utils
{
    /// <summary>Modifier keys held over the drop target.</summary>
    [Flags]
    public enum DropKeyStates
    {
        None = 0,
        ShiftKey = 4
    }

    /// <summary>Where a drag started: the source element, its item container and its collection.</summary>
    public interface IDragInfo
    {
        DragDropKeyStates DragDropCopyKeyState { get; }

        UIElement VisualSource { get; }

        UIElement VisualSourceItem { get; }

        IEnumerable SourceCollection { get; }
    }

    /// <summary>A drag over a target: the dragged data, the target and the insert position.</summary>
    public interface IDropInfo
    {
        object Data { get; }

        IDragInfo DragInfo { get; }

        DragDropKeyStates KeyStates { get; }

        DropKeyStates ModifierKeyStates { get; }

        UIElement VisualTarget { get; }

        UIElement VisualTargetItem { get; }

        IEnumerable TargetCollection { get; }

        int InsertIndex { get; }

        int UnfilteredInsertIndex { get; }

        bool IsSameDocument { get; }

        DragDropEffects Effects { get; set; }

        Type TargetAdornerType { get; set; }
    }

    /// <summary>Base of the drop handlers; the handler does its own DragOver and Drop.</summary>
    public class DefaultDropHandler
    {
    }
}
