using System.Runtime.InteropServices;

namespace App.Interop.Enumerators
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("e357fccd-a995-4576-b01f-234630154e96")]
    public interface IPointEnumerator
    {
        /// <summary>
        /// ppidl comes back as a raw pointer, so the caller owns it and must free it.
        /// </summary>
        [PreserveSig]
        int Next(uint nFolder, out nint ppidl, out ElementInfo teId);
    }
}
