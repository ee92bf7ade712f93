using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using App.Native.Buffers;
using Interop.DataTransfer;
using ComVariantInterop;

namespace Interop {
	internal partial class NativeMethods {
			/// <summary>
			/// Loads the specified module into the address space of the calling process.
			/// </summary>
			/// <param name="fileName">Name of the module.</param>
			/// <returns>Handle to the module, or NULL on failure.</returns>
		[DllImport("kernel32.dll",CharSet=CharSet.Auto,SetLastError = true)]
			public static extern IntPtr LoadLibrary(string fileName);
			/// <summary>
			/// The GetProcAddress function retrieves the address of an exported function or variable from the specified dynamic-link library (DLL).
			/// </summary>
			/// <param name="moduleHandle">[in] Handle to the DLL module that contains the function or variable</param>
			/// <param name="procName">[in] Pointer to a null-terminated string containing the function or variable name, or the function's ordinal value. If this parameter is an ordinal value, it must be in the low-order word; the high-order word must be zero. </param>
			/// <returns>If the function succeeds, the return value is the address of the exported function or variable. If the function fails, the return value is NULL. </returns>
		[DllImport("kernel32.dll",ExactSpelling=true,CharSet=CharSet.Ansi)]
			public static extern IntPtr GetProcAddress(IntPtr moduleHandle,string procName);

		#region DoDragDrop
		/// <summary>
		/// Causes the operation system to enter a drag-and-drop operation
		/// </summary>
		/// <param name="iDataObject">Pointer to the IDataObject interface on the data object. </param>
		/// <param name="iDropSource">Pointer to the IDropSource interface on the source object. </param>
		/// <param name="dwOKEffects">Specifies the effects allowed by the source. 
		/// This can be a combination of these flags.</param>
		/// <param name="pdwEffect">A value used to return the final effect of the drag-and-drop operation.
		/// This can be one of the following values (from the DROPEFFECT enumeration)</param>
		[DllImport("ole32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
			internal static extern int DoDragDrop(IDataExchange iDataObject, Interop.Bindings.IBindingHost iDropSource, int dwOKEffects, ref int pdwEffect);
		#endregion DoDragDrop
		/// <summary>
		/// [shell32.dll] The SHCreateShellItemArray function creates an IShellItemArray that contains the specified Shell item objects. 
		/// </summary>
		/// <param name="pidlParent">[in, optional] A pointer to an ITEMIDLIST that is the fully qualified PIDL of the parent folder for all the items in the array. This parameter is optional. If it is NULL, the PIDLs of the items must be fully qualified.</param>
		/// <param name="parentFolder">[in, optional] A pointer to an IShellFolder interface from which the specified items are descended. This can be the parent folder or the desktop, or it can be NULL if the pidlParent parameter specifies a fully qualified PIDL.</param>
		/// <param name="pidlCount">The number of Shell item objects in the apidl array.</param>
		/// <param name="idl">[in] An array of ITEMIDLIST structures that specifies the Shell item objects to include in the new IShellItemArray.</param>
		/// <param name="iaas">[out] Receives the new IShellItemArray.</param>
		/// <returns>If this function succeeds, it returns S_OK. Otherwise, it returns an HRESULT error code.</returns>
		[DllImport("shell32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
			public static extern unsafe int SHCreateShellItemArray(IntPtr pidlParent, IntPtr parentFolder, uint pidlCount, IntPtr* idl, IntPtr* iaas);

		/// <summary>
		/// function determines whether a disk drive is a removable, fixed, CD-ROM,
		/// RAM disk, or network drive. 
		/// </summary>
		/// <param name="lpRootPathName">
		/// [in] Pointer to a null-terminated string that specifies the root 
		/// directory of the disk to return information about. If lpRootPathName 
		/// is NULL, the function uses the root of the current directory.
		/// </param>
		[DllImport("kernel32.dll",CharSet=CharSet.Auto)]
			internal static extern int GetDriveType(string lpRootPathName);
		/// <summary>
		///  The PropertySheet function creates, displays, operates the property sheet. 
		/// </summary>
		/// <param name="canvas"> [in, out] Pointer to a PROPSHEETHEADER structure that contains information about the property sheet.</param>
		[DllImport("comctl32.dll",CharSet=CharSet.Auto)]
			internal static extern IntPtr PropertySheet (ref NativeBufferHeader canvas) ;

			#region OleAut32.dll
				/// <summary>
				/// Allocates a new BSTR and copies the passed string into it.
				/// </summary>
				/// <param name="pString">The string to copy.</param>
				/// <returns>The new BSTR, or null if memory is insufficient.</returns>
		[DllImport("oleaut32.dll",CharSet=CharSet.Auto)]
				internal static extern IntPtr SysAllocString([In, MarshalAs(UnmanagedType.LPWStr)]string pString);
		/// <summary>
		/// Frees a previously allocated string.
		/// </summary>
		/// <param name="pString">The string to free.</param>
		[DllImport("oleaut32.dll",CharSet=CharSet.Auto)]
		internal static extern void SysFreeString(IntPtr pString );
		/// <summary>
		///  Converts a file time to system time format.
		/// </summary>
		/// <param name="src">The file time to convert.</param>
		/// <param name="dst">Receives the converted system time.</param>
		/// <returns>If the function succeeds, the return value is nonzero.</returns>
		[DllImport("kernel32.dll", CharSet=CharSet.Auto)]
		internal static extern int FileTimeToSystemTime(ref Win32Time.FileTime src ,out Win32SystemTime.SystemTime dst );
		/// <summary>
		/// Converts a file time to a local file
		/// </summary>
		/// <param name="ft">Points to a FILETIME structure that is the UTC-based file time to convert into a local file time.</param>
		/// <param name="ltft">Points to a FILETIME structure to receive the converted local file time.</param>
		/// <returns>
		/// If the function succeeds, the return value is nonzero.
		/// If the function fails, the return value is zero. To get extended error information, callGetLastError.
		/// </returns>
		[DllImport("kernel32.dll", CharSet=CharSet.Auto)]
		internal static extern int FileTimeToLocalFileTime(ref Win32Time.FileTime ft,out Win32Time.FileTime ltft);
		/// <summary>
		/// Converts a system time to a variant time value
		/// </summary>
		/// <param name="sysTime">The system time to convert.</param>
		/// <param name="vtime">A reference to a variable of type variant time which receives the converted value.</param>
		/// <returns>Nonzero on success.</returns>
		[DllImport("oleaut32.dll", CharSet=CharSet.Auto)]
		internal static extern int SystemTimeToVariantTime(ref Win32SystemTime.SystemTime sysTime , out long vtime) ;
		/// <summary>
		///  initializes the variant for use.
		/// </summary>
		/// <param name="src">the variant to initialize.</param>
		[DllImport("oleaut32.dll", CharSet=CharSet.Auto)]
		 internal static extern void VariantInit(ref ComVariant src );
		/// <summary>
		/// Converts a variant from one type to another.
		/// </summary>
		/// <param name="dest">Destination variant.</param>
		/// <param name="src">Source variant.</param>
		/// <param name="wFlags">Flags that influence coercion of src. Possible values are VAR_NOVALUEPROP (to prevent evaluation of value properties) and VAR_ALPHABOOL, which causes a VT_BOOL value to coerce to “True” or “False” rather than “-1” or “0”.</param>
		/// <param name="vt">VARTYPE to coerce to.</param>
		/// <returns>An HRESULT.</returns>
		[DllImport("oleaut32.dll", CharSet=CharSet.Auto)]
		internal static extern int VariantChangeType(ref ComVariant dest,ref ComVariant src,short wFlags,OleAutomation.VarEnum vt);
		/// <summary>
		///  The VariantClear function clears a variant by setting the vt field to VT_EMPTY and, if necessary, deallocating memory associated with the variant currently held in the VARIANT. 
		/// </summary>
		/// <param name="src">Pointer to a variant variable.</param>
		/// <returns>An HRESULT.</returns>
		[DllImport("oleaut32.dll", CharSet=CharSet.Auto)]
		internal static extern int VariantClear(ref ComVariant src);
		/// <summary>
		/// Compares two VARIANT values and returns the result.
		/// </summary>
		/// <param name="left">VARIANT value to compare with right.</param>
		/// <param name="right">VARIANT value to compare with left.</param>
		/// <param name="lcid">Locale identifier specifying the language.</param>
		/// <param name="flags">One or zero flags that can be specified when comparing strings.</param>
		/// <returns>VARCMP_EQ equal, VARCMP_LT less, VARCMP_GT greater, VARCMP_NULL no relation, errors</returns>
		[DllImport("oleaut32.dll", CharSet=CharSet.Auto)]
		internal static extern int VarCmp(ref ComVariant left,ref ComVariant right,uint lcid,uint flags);
				#endregion OleAut32.dll
	}
}
