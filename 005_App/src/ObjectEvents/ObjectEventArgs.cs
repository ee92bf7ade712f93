/*
 * Event data carrying an ItemVisibility source and a native token, both set by the internal
 * constructor and exposed only through getters.
 */
using System;
using Interop.Visibility;

namespace ObjectEvents
{
    public class ObjectEventArgs : EventArgs
    {
		internal ItemVisibility Source;

		internal IntPtr Token;

		public ItemVisibility GetSource()
		{
			return Source;
		}

		public IntPtr GetToken()
		{
			return Token;
		}

		internal ObjectEventArgs(ItemVisibility source, IntPtr token)
		{
			Source = source;
			Token = token;
		}
	}
}
