using System;
using System.Collections.Concurrent;
using MessageBus;

namespace Tests.Common
{
	// The second process of the message bus tests: "send <channel> <message>" sends once and exits;
	// "listen <channel>" listens, prints the first message it gets and closes the channel.
	public static class ChannelProcess
	{
		public static int Main(string[] args)
		{
			if (args.Length == 3 && args[0] == "send")
			{
				return Broker.SendMessage(args[1], args[2]) ? 0 : 1;
			}
			if (args.Length == 2 && args[0] == "listen")
			{
				var received = new BlockingCollection<string>();
				Broker.Subscribe(args[1], received.Add);
				Console.WriteLine("listening");
				bool got = received.TryTake(out string message, 10000);
				Console.WriteLine(message);
				Broker.CloseChannel(args[1], false);
				return got ? 0 : 1;
			}
			return 2;
		}
	}
}
