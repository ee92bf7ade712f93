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
		static Process StartOtherProcess(string arguments)
		{
			string exe = new Uri(typeof(ChannelProcess).Assembly.CodeBase).LocalPath;
			var info = new ProcessStartInfo(Type.GetType("Mono.Runtime") != null ? "mono" : exe)
			{
				Arguments = (Type.GetType("Mono.Runtime") != null ? "\"" + exe + "\" " : "") + arguments,
				UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true
			};
			return Process.Start(info);
		}

		internal static void SendFromOtherProcess(string channel, string message)
		{
			using (Process p = StartOtherProcess("send " + channel + " \"" + message + "\""))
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
			// Reading the kept message leaves the subscriber in place.
			SendFromOtherProcess(name, "third");
			Assert.True(received.TryTake(out got, 5000));
			Assert.Equal("third", got);
			Broker.CloseChannel(name, false);
			Assert.False(Channel.Exists(name));
		}

		[Fact]
		public void WhenOneListenerClosesTheOtherStillHearsTheChannel()
		{
			string name = "test-" + Guid.NewGuid().ToString("N");
			using (Process other = StartOtherProcess("listen " + name))
			{
				Assert.Equal("listening", other.StandardOutput.ReadLine());
				Broker.Subscribe(name, _ => { });
				Broker.CloseChannel(name, false);
				Assert.True(Channel.Exists(name));

				Assert.True(Broker.SendMessage(name, "after"));
				Assert.Equal("after", other.StandardOutput.ReadLine());
				other.WaitForExit();
				Assert.False(Channel.Exists(name));
			}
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
