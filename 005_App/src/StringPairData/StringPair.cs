using System.Runtime.InteropServices;

namespace StringPairData
{
	/// <summary>
	/// Sequential Unicode layout, so both strings marshal as UTF-16 pointers in declaration order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	public struct StringPair
	{
		public string						Name	;
		public string						Description	;
	}
}
