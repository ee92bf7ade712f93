/*
 * Keeps a process-wide table of named Channel objects and routes reads, sends, handler
 * registration and mode queries to the matching channel. Subscribe, ReadMessage and SendMessage
 * create a missing channel on demand through EnsureChannel. CreateChannel builds a missing channel
 * with a mode, and CloseChannel closes and forgets one. The Default methods go to one channel
 * whose name is looked up when the type initializes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Channels;
using ResourceStrings;

namespace MessageBus
{
	public class Broker
	{
		/// <summary>
		/// At most one Channel per name; an entry leaves only through CloseChannel.
		/// </summary>
		private static Dictionary<string, Channel> channels;

		private static string defaultChannelName;

		public static event Action<string, string> MessageReceived;

		static Broker()
		{
			defaultChannelName = StringTable.Get(30782);
			channels = new Dictionary<string, Channel>();
		}

		/// <summary>
		/// EnsureChannel calls SetHandler even when the channel exists, so a second Subscribe
		/// replaces the earlier handler before listening starts.
		/// </summary>
		public static void Subscribe(string channelName, Action<string> handler, bool flag = false)
		{
			EnsureChannel(channelName, handler, flag);
			channels[channelName].StartListening();
		}

		public static string ReadMessage(string channelName)
		{
			// A null handler is passed only for a new channel, so a handler a previous Subscribe
			// set on this channel stays in place.
			if (!channels.ContainsKey(channelName))
			{
				EnsureChannel(channelName, null);
			}
			return channels[channelName].ReadMessage();
		}

		public static bool SendMessage(string channelName, string message)
		{
			if (!channels.ContainsKey(channelName))
			{
				EnsureChannel(channelName, null);
			}
			return channels[channelName].SendMessage(message);
		}

		/// <summary>
		/// Unlike reading or sending, an unknown name creates nothing here and yields
		/// ChannelMode.None.
		/// </summary>
		public static ChannelMode GetChannelMode(string channelName)
		{
			if (channels.ContainsKey(channelName))
			{
				return channels[channelName].GetMode();
			}
			return ChannelMode.None;
		}

		/// <summary>
		/// Channels made here use the Channel constructor without a mode.
		/// </summary>
		private static void EnsureChannel(string channelName, Action<string> handler, bool flag = false)
		{
			if (!channels.Keys.Contains(channelName))
			{
				Channel channel = new Channel(channelName);
				channels.Add(channelName, channel);
			}
			channels[channelName].SetHandler(handler, flag);
		}

		internal static void RaiseMessageReceived(string channelName, string message)
		{
			if (MessageReceived != null)
			{
				MessageReceived(channelName, message);
			}
		}

		/// <summary>
		/// For an existing name only the mode changes, so the channel and its handler are kept.
		/// </summary>
		public static void CreateChannel(string channelName, ChannelMode mode = ChannelMode.Default)
		{
			if (!channels.Keys.Contains(channelName))
			{
				Channel channel = new Channel(channelName, mode);
				channels.Add(channelName, channel);
			}
			else
			{
				channels[channelName].SetMode(mode);
			}
		}

		public static void CloseChannel(string channelName, bool flag)
		{
			if (channels.Keys.Contains(channelName))
			{
				// The channel is closed before it is dropped; a later read or send on the same
				// name builds a fresh one.
				channels[channelName].Close();
				channels.Remove(channelName);
			}
		}

		public static string ReadDefaultMessage()
		{
			return ReadMessage(defaultChannelName);
		}

		public static bool SendDefaultMessage(string message)
		{
			return SendMessage(defaultChannelName, message);
		}
	}
}
