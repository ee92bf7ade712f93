using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using Channels;
using MessageBus;
using Xunit;

namespace Tests.Common
{
	public class BrokerTests
	{
		internal static void SendFromOtherProcess(string channel, string message)
		{
			string exe = new Uri(typeof(ChannelProcess).Assembly.CodeBase).LocalPath;
			var info = new ProcessStartInfo(Type.GetType("Mono.Runtime") != null ? "mono" : exe)
			{
				Arguments = (Type.GetType("Mono.Runtime") != null ? "\"" + exe + "\" " : "") + "send " + channel + " \"" + message + "\"",
				UseShellExecute = false, RedirectStandardError = true
			};
			using (Process p = Process.Start(info))
			{
				string err = p.StandardError.ReadToEnd();
				p.WaitForExit();
				Assert.True(p.ExitCode == 0, err);
			}
		}

		[Fact]
		public void SubscriberGetsWhatAnotherProcessSendsAndTheChannelKeepsTheLast()
		{
			string name = "test-" + Guid.NewGuid().ToString("N");
			var received = new BlockingCollection<string>();
			Broker.Subscribe(name, received.Add);
			Assert.True(Channel.Exists(name));

			SendFromOtherProcess(name, "first message");
			Assert.True(received.TryTake(out string got, 5000));
			Assert.Equal("first message", got);
			SendFromOtherProcess(name, "second");
			Assert.True(received.TryTake(out got, 5000));
			Assert.Equal("second", got);

			Assert.Equal("second", Broker.ReadMessage(name));
			Broker.CloseChannel(name, false);
			Assert.False(Channel.Exists(name));
		}

		[Fact]
		public void WithTheFlagListeningStartsWithTheKeptMessage()
		{
			string name = "test-" + Guid.NewGuid().ToString("N");
			Assert.Null(Broker.ReadMessage(name));
			Assert.Equal(ChannelMode.Default, Broker.GetChannelMode(name));
			Assert.Equal(ChannelMode.None, Broker.GetChannelMode(name + "x"));
			Broker.SendMessage(name, "kept");
			var received = new BlockingCollection<string>();
			Broker.Subscribe(name, received.Add, true);
			Assert.True(received.TryTake(out string got, 1000));
			Assert.Equal("kept", got);
			Broker.CloseChannel(name, false);
		}
	}
}
