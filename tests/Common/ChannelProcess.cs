using System;
using MessageBus;

namespace Tests.Common
{
	// The second process of the message bus tests: "send <channel> <message>" sends once and exits.
	public static class ChannelProcess
	{
		public static int Main(string[] args)
		{
			if (args.Length == 3 && args[0] == "send")
			{
				return Broker.SendMessage(args[1], args[2]) ? 0 : 1;
			}
			return 2;
		}
	}
}
