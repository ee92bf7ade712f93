/*
 * Implements IDataConnector explicitly. Connect, Disconnect and Submit each return
 * Interop.NativeMethods.ErrNotImplemented without reading their arguments, so a caller going
 * through the interface gets that error code for every operation, and NoInlining keeps each one a
 * separate method.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Shell.DataLinks;

namespace Interop.Devices
{
   internal class DeviceSession: IDataConnector
   {
      [MethodImpl(MethodImplOptions.NoInlining)]
      int IDataConnector.Connect(nint first, nint second )
      {
         return Interop.NativeMethods.ErrNotImplemented;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      int IDataConnector.Disconnect( uint flags )
      {
         return Interop.NativeMethods.ErrNotImplemented;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      int IDataConnector.Submit( nint handle, uint flags, ulong position, uint size, ref Guid firstId, nint firstData, ref Guid secondId, nint secondData )
      {
      	return Interop.NativeMethods.ErrNotImplemented;
      }
   }
}
