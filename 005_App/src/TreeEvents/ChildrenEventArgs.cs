/*
 * Event data that wraps a set of shell items together with a ComDataObject built from them, with
 * the AutomationHost as drop target.
 */
using System;
using ShellIntegration;
using zr3ZjXTUhMG6UaR0MoJ;
using DragDropWrapper;

namespace TreeEvents
{
    public class ChildrenEventArgs : EventArgs
    {
		internal ShellExtension2[] childNodes;

		internal ComDataObject Request;

		public ComDataObject GetRequest()
		{
			return Request;
		}

		public ShellExtension2[] Children
		{
			get
			{
				return childNodes;
			}
		}

		public ChildrenEventArgs(AutomationHost theContext, ShellExtension2[] theChildren)
		{
			childNodes = theChildren;
			// A null array becomes an empty one, so Children and the request's ChildItems are
			// never null. Both refer to the same array.
			if (childNodes == null)
			{
				childNodes = new ShellExtension2[0];
			}

			Request = new ComDataObject();
			Request.ChildItems = childNodes;
			Request.DropTarget = theContext;
		}
	}
}
