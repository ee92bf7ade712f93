namespace Interop {
	internal partial class NativeMethods {
		/// <summary>
		/// The names of the shell's clipboard formats for dragged files and drop effects.
		/// </summary>
		internal const string CFSTR_PREFERREDDROPEFFECT = "Preferred DropEffect";
		internal const string CFSTR_PERFORMEDDROPEFFECT = "Performed DropEffect";
		internal const string CFSTR_LOGICALPERFORMEDDROPEFFECT = "Logical Performed DropEffect";
		internal const string CFSTR_ASYNCOPERATIONEXECUTING = "Paste Succeeded";
		internal const string CFSTR_TARGETCLSID = "TargetCLSID";
		internal const string CFSTR_FILEDESCRIPTOR = "FileGroupDescriptorW";
		internal const string CFSTR_FILEDESCRIPTORA = "FileGroupDescriptor";
		internal const string CFSTR_FILECONTENTS = "FileContents";

		/// <summary>
		/// The export whose presence tells a shell that reports drop effects itself (Vista and
		/// later) from an older one.
		/// </summary>
		internal const string ProbeModuleName = "shell32.dll";
		internal const string ProbeProcedureName = "SHCreateItemFromParsingName";
	}
}
