namespace Util.Packing
{
	/// <summary>
	/// MAKE_HRESULT: severity bit, facility and code packed into one result.
	/// </summary>
	public static class BitPacker
	{
		public static int PackValues(uint severity, uint facility, uint code)
		{
			return unchecked((int)((severity << 31) | (facility << 16) | (code & 0xFFFF)));
		}
	}
}
