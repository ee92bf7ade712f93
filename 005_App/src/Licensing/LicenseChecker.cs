/*
 * Checks a signature over ASCII text against an embedded public key using the Windows CryptoAPI,
 * and reads a stored date from the registry to count days elapsed. VerifySignature gets the key
 * from GetPublicKeyBlob and the signature from ToNativeBytes, and both decode Base64 through
 * DecodeBase64 and Base64Value. It then opens a provider, imports the key, hashes the text with
 * ImportKeyBlob and verifies the signature against that hash. It releases every handle it obtained
 * before returning. GetDaysSinceInstall works separately, choosing its registry path from DayGuids
 * by the current day of the month.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using GeometryData;

namespace Licensing
{
    internal class LicenseChecker
    {
      /// <summary>
      /// GetDaysSinceInstall picks one of these seven GUIDs by day of month modulo 7, so the
      /// registry key it reads changes with the date.
      /// </summary>
      internal static Guid[] DayGuids =
        new[] { new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(1602)), new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(1768)), new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(1936)), new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(2104)), new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(2270)), new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(2438)), new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(2606)) };

        [DllImport("kernel32.dll", EntryPoint = "GetTickCount")]
        internal static extern uint GetTickCount();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsValid(
          object value,
          int code)
        {
          return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static nint OpenProvider(string container)
        {
          nint provider = Interop.NativeMethods.ZeroHandle;
          // The result of the call is ignored, so provider stays ZeroHandle on failure and
          // VerifySignature checks for that.
          Interop.NativeMethods.CryptAcquireContext(ref provider, container, ResourceStrings.StringLookup.WIT2yC6TF0m(1236), 1, 4026531848u);

          return provider;
        }

        /// <summary>
        /// Creates a hash object and feeds it data, returning the hash handle. It returns
        /// ZeroHandle if either step fails and destroys the partial hash in the second case. data
        /// must be non-empty, since pinning element 0 of an empty array throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static nint ImportKeyBlob(
          nint provider,
          byte[] data)
        {
          nint hash = Interop.NativeMethods.ZeroHandle;

          if( !Interop.NativeMethods.CryptCreateHash(provider, 32771, Interop.NativeMethods.ZeroHandle, 0, ref hash )  )

            return Interop.NativeMethods.ZeroHandle;

          unsafe
          {
            fixed (byte* bytes = &data[0])
            {
              if( !Interop.NativeMethods.CryptHashData(hash, (IntPtr)bytes, data.Length, 0) )
              {
                Interop.NativeMethods.CryptDestroyHash(hash);

                return Interop.NativeMethods.ZeroHandle;
              }
            }
          }

          return hash;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal unsafe static byte* ToNativeBytes(string text, ref int length)
        {
          // The output buffer is sized to the input character count, which is enough because
          // Base64 yields at most three bytes per four characters. length is then overwritten with
          // the decoded byte count, and the caller must free the result with
          // Marshal.FreeCoTaskMem.
          length = text.Length;

          nint ansi = Marshal.StringToCoTaskMemAnsi(text); 
          byte* buffer = (byte*)Marshal.AllocCoTaskMem(length);
          int written = 0;

          DecodeBase64( (byte*)ansi, length, buffer, ref written );
          length = written;
          Marshal.FreeCoTaskMem( ansi );

          return buffer;
        }

        /// <summary>
        /// Gives the 6-bit value of a standard Base64 character, so 'A' is 0, 'a' is 26 and '0' is
        /// 52. Padding '=', whitespace and any other character give -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int Base64Value( char ch)
        {
          if( ch >= 'A' && ch <= 'Z' )
            return ch - 'A';

          if( ch >= 'a' && ch <= 'z' )
            return( ch - 'a' ) + 26;

          if( ch >= '0' && ch <= '9' )
            return( ch - '0') + 52;

          switch( ch )
          {
            case '+':
              return 62;
            case '/':
              return 63;
          }

          return -1;
        }

        /// <summary>
        /// Turns each group of four valid characters into up to three bytes. If either pointer is
        /// null it returns false and leaves written unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal unsafe static bool DecodeBase64(  byte* source, int length,  byte* target, ref int written)
        {
          if( source != null && target != null )
          {
            byte* end = source + length;
            int count = 0;

            while( source < end )
            {
              int bits = 0;
              int bitCount = 0;

              for (int n = 0; n < 4 ; n++)
              {
                if (source >= end)
                  break;

                int value = Base64Value( (char)( *source ));

                source++;

                if( value == -1 )
                {
                  // Undoing the increment keeps a skipped character from using up one of the four
                  // slots.
                  n--;
                  continue;
                }

                bits <<= 6;
                bits |= value;
                bitCount += 6;
              }

              // Left-aligns the collected bits in 24. For example, 'TQ==' gives T=19 and Q=16, so
              // bitCount is 12, one byte is written and the remaining 4 bits are dropped.
              bits <<= 24 - bitCount;

              for (int b = 0; b < (bitCount/8); b++)
              {
                *target = (byte)( (bits & 0xFF0000) >> 16);
                bits <<= 8;
                target++;
                count++;
              }
            }

            written = count;
            return true;
          }

          return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal unsafe static bool VerifySignature(
          string data,
          string signature )
        {
          byte* keyBlob = null;
          int keyLength   = 0;

          keyBlob = GetPublicKeyBlob( ref keyLength );

          if( keyBlob == null )
            return false;

          bool verified = false;
          nint key = Interop.NativeMethods.ZeroHandle;
          nint provider = Interop.NativeMethods.ZeroHandle;
          nint hash = Interop.NativeMethods.ZeroHandle;
          byte* signatureBytes = null;
          int signatureLength = 0;

          // If any step fails, verified stays false and the later steps are skipped. The cleanup
          // below still runs and releases only the handles that were obtained.
          provider = OpenProvider( null );

          if( provider != IntPtr.Zero )
          {
            if( Interop.NativeMethods.CryptImportKey( provider, (IntPtr)keyBlob, keyLength, Interop.NativeMethods.ZeroHandle, 0, ref key ) )
            {
              hash = ImportKeyBlob( provider, Encoding.ASCII.GetBytes( data ));

              if( hash != IntPtr.Zero )
              {
                signatureBytes = ToNativeBytes( signature, ref signatureLength );

                verified = Interop.NativeMethods.CryptVerifySignature(hash, (IntPtr)signatureBytes, signatureLength, key, Interop.NativeMethods.ZeroHandle, 0);
              }
            }
          }

          // Releases resources in reverse order of acquisition, so the hash and key are destroyed
          // before their provider context is released.
          if( signatureBytes != null )
            Marshal.FreeCoTaskMem( (IntPtr)signatureBytes );

          if( hash != IntPtr.Zero )
            Interop.NativeMethods.CryptDestroyHash(hash);
          
          if( key != IntPtr.Zero )
            Interop.NativeMethods.CryptDestroyKey(key);

          if( provider != IntPtr.Zero )
            Interop.NativeMethods.CryptReleaseContext(provider, 0);

          return verified;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        unsafe static byte* GetPublicKeyBlob( ref int length )
        {
          try
          {
            // Any exception while decoding the key yields null, which VerifySignature treats as
            // failure.
            return ToNativeBytes( ResourceStrings.StringLookup.WIT2yC6TF0m(1324), ref length ); 
          }
          catch( Exception )
          {;}

          return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal unsafe static int GetDaysSinceInstall()
        {
          // 31 is returned when the key or value can't be read, or when the stored date is in the
          // future.
          int days = 31;
          // The struct serves as the raw buffer for the registry value, with Width read as the
          // year, Top as the month and Left as the day.
          GeometryBounds* installDate = stackalloc GeometryBounds[1];
          DateTime now = DateTime.Now;
          // For example, on the 15th, 15 % 7 = 1 selects the second GUID.
          int index = now.Day % 7;
          string guidText = DayGuids[index].ToString(ResourceStrings.StringLookup.WIT2yC6TF0m(1510));
          string keyPath = ResourceStrings.StringLookup.WIT2yC6TF0m(1516) + guidText + ResourceStrings.StringLookup.WIT2yC6TF0m(1532);
          nint key = Interop.NativeMethods.ZeroHandle;

          if( Interop.NativeMethods.RegOpenKeyEx(Interop.NativeMethods.MinIntPtr, keyPath, 0, 513, ref key) == 0)
          {
            int valueType = 0;
            int size = Marshal.SizeOf( *installDate );

            if( Interop.NativeMethods.RegQueryValueEx(key, ResourceStrings.StringLookup.WIT2yC6TF0m(1566), Interop.NativeMethods.ZeroHandle, ref valueType, (IntPtr)installDate, ref size) == 0)
            {
              // A stored year, month or day out of range makes this constructor throw, and nothing
              // here catches it.
              DateTime installed = new DateTime((*installDate).Width, (*installDate).Top, (*installDate).Left);

              days = (now - installed).Days;

              if( days < 0 )
                days = 31;
            }
          }

          if( key != IntPtr.Zero )
            Interop.NativeMethods.RegCloseKey(key); 

          return days;
        }
    }
}
