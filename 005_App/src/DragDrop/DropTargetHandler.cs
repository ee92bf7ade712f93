using Interop.Bindings;

namespace DragDrop
{
    /// <summary>
    /// The drop source of a drag that starts in the folder: the drag goes on while a mouse button
    /// is held, drops when it is released, stops on Escape, and shows the standard cursors.
    /// </summary>
    internal class DropTargetHandler : IBindingHost
    {
        public ComResult Enable(bool escapePressed, int keyState)
        {
            if (escapePressed)
                return ComResult.Cancel;
            if ((keyState & 3) == 0)
                return ComResult.Drop;
            return ComResult.Ok;
        }

        public ComResult Disable(int effect)
        {
            return ComResult.UseDefaultCursors;
        }
    }
}
