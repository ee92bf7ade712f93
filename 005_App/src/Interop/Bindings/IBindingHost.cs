using System.Runtime.InteropServices;

namespace Interop.Bindings
{
    /// <summary>
    /// Both members return ComResult directly instead of throwing on failure.
    /// </summary>
    [ComImport]
    [Guid("00000121-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBindingHost
    {
        /// <summary>
        /// The bool argument uses the default marshalling for this interface type.
        /// </summary>
        [PreserveSig]
        ComResult Enable(bool p0, int p1);

        [PreserveSig]
        ComResult Disable(int p0);
    }
}
