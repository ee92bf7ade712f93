using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace App.Interop.DragDrop
{
    /// <summary>
    /// No member uses PreserveSig, so an exception thrown in an implementation becomes a failing
    /// HRESULT for the caller. Effect values pass back through the ref ints.
    /// </summary>
    [ComImport, Guid("00000122-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDropTargetHost
    {
        void DragEnter(System.Runtime.InteropServices.ComTypes.IDataObject p0, int p1, System.Drawing.Point p2, ref int p3);
        void DragOver(int p0, System.Drawing.Point p1, ref int p2);
        void DragLeave();
        void Drop(System.Runtime.InteropServices.ComTypes.IDataObject p0, int p1, System.Drawing.Point p2, ref int p3);
    }
}
