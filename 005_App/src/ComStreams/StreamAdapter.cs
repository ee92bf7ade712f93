/*
 * Wraps a .NET Stream behind the IComStream interface so native callers can read from it, seek in
 * it and ask for its size. Reads go through ReadChunk, which advances a private position counter
 * that Seek also uses for relative moves, so that counter and the stream's own position have to
 * stay in step. Write, Clone, CopyTo, SetSize, Revert and the region locks return
 * NativeMethods.ErrNotImplemented. Close releases the stream, and Dispose calls Close.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Interop;
using StorageStreamInterop;
using ResourceStrings;
using Shell.Formats;

namespace ComStreams;

using NativeMethods = Interop.NativeMethods;

internal class StreamAdapter : IDisposable, IComStream
{
  protected Stream stream;

  /// <summary>
  /// Tracks the offset separately from stream.Position; ReadChunk adds bytes read, and relative
  /// seeks add their offset to this value.
  /// </summary>
  private long position;

  [MethodImpl(MethodImplOptions.NoInlining)]
  protected StreamAdapter()
  {
    position = 0L;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public StreamAdapter(Stream source)
  {
    position = 0L;
    stream = source;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int Clone(IntPtr target)
  {
    return NativeMethods.ErrNotImplemented;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int Commit(uint flags)
  {
    stream.Flush();
    return 0;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int CopyTo([In][MarshalAs(UnmanagedType.Interface)] IComStream target, ulong count, ref ulong bytesRead, ref ulong bytesWritten)
  {
    return NativeMethods.ErrNotImplemented;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  protected static void ThrowError(string message)
  {
    // Throws rather than returning a code, so the caller gets an ExternalException whose ErrorCode
    // is the 0x80004005 failure HRESULT.
    throw new ExternalException(message, -2147467259);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int LockRegion(ulong offset, ulong count, uint lockType)
  {
    return NativeMethods.ErrNotImplemented;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  protected static void ThrowNotSupported()
  {
    // Uses the 0x80004001 (E_NOTIMPL) HRESULT with a message from StringLookup.
    throw new ExternalException(StringLookup.WIT2yC6TF0m(4104), -2147467263);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int Read(IntPtr buffer, uint count, ref uint bytesRead)
  {
    bytesRead = 0u;
    byte[] array = new byte[count];
    // Stream.Read may return fewer bytes than asked, so reading repeats until count is filled or a
    // read returns 0 at end of stream; with count 10 and 6 bytes left, bytesRead ends at 6 and
    // only 6 bytes are copied out.
    while (bytesRead < count)
    {
      int num = ReadChunk(array, (int)bytesRead, (int)(count - bytesRead));
      if (num == 0)
        break;
      bytesRead += (uint)num;
    }
    Marshal.Copy(array, 0, buffer, (int)bytesRead);
    return 0;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int ReadChunk(byte[] buffer, int offset, int count)
  {
    int result = stream.Read(buffer, offset, count);
    position += result;
    return result;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int Revert()
  {
    return NativeMethods.ErrNotImplemented;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public unsafe int Seek(long offset, int origin, ulong* newPosition)
  {
    try
    {
      switch (origin)
      {
        case 0:
          // Skips setting Position when already at the start and asked for offset 0, so that
          // request succeeds even on a non-seekable stream.
          if (position != 0L || offset != 0L)
          {
            stream.Position = offset;
            position = offset;
          }
          break;
        case 1:
          // A zero offset leaves the position unchanged; a negative one moves back.
          if (offset != 0)
          {
            stream.Position = position + offset;
            position += offset;
          }
          break;
        case 2:
          {
            // Offsets count from the end; with length 100 and offset -10 the position becomes 90.
            long length = stream.Length;
            stream.Position = length + offset;
            position = length + offset;
            break;
          }
      }
      // The output pointer may be null; any origin other than 0, 1 or 2 changes nothing and still
      // reports success.
      if ((IntPtr)newPosition != IntPtr.Zero)
      {
        *(long*)newPosition = position;
      }
      return 0;
    }
    catch
    {
    }
    // Any exception from setting Position, such as on a non-seekable stream, is turned into a
    // failure code, 0x80004005 (E_FAIL).
    return -2147467259;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int SetSize(ulong size)
  {
    return NativeMethods.ErrNotImplemented;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public unsafe int Stat(FormatEntry* entry, uint flags)
  {
    // Ignores flags and fills in fixed Index and Kind values along with the stream length.
    entry->Index = 2u;
    entry->Size = (ulong)stream.Length;
    entry->Kind = 2u;
    return 0;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int UnlockRegion(ulong offset, ulong count, uint lockType)
  {
    return NativeMethods.ErrNotImplemented;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int Write(IntPtr buffer, uint count, ref uint bytesWritten)
  {
    return NativeMethods.ErrNotImplemented;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal void Close()
  {
    // The null check makes repeated Close or Dispose calls do nothing.
    if (stream != null)
    {
      stream.Close();
      stream = null;
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  void IDisposable.Dispose()
  {
    Close();
  }
}
