using System;
using System.IO;
using System.Text;
using System.Threading;
using MessageBus;

namespace Channels
{
	/// <summary>
	/// A named channel shared by every process of the user: the channel is a file in the temp
	/// folder that keeps the last message sent; a listening channel polls it and hands each new
	/// message to its handler. Each listener holds a file of its own beside it (deleted when it
	/// closes or its process ends), so the channel is there while any one of them is.
	/// </summary>
	public class Channel
	{
		private static readonly string folder = Path.Combine(Path.GetTempPath(), "Channels");

		private readonly string name;

		private readonly string path;

		private ChannelMode mode;

		private Action<string> handler;

		private bool sendKept;

		private Thread listener;

		private FileStream holder;

		private string lastId;

		private volatile bool closed;

		public Channel(string name, ChannelMode mode = ChannelMode.Default)
		{
			this.name = name;
			this.mode = mode;
			path = GetPath(name);
			Directory.CreateDirectory(folder);
		}

		public static string GetPath(string name)
		{
			return Path.Combine(folder, name);
		}

		public static bool Exists(string name)
		{
			string listeners = GetPath(name) + ".listeners";
			return Directory.Exists(listeners) && Directory.GetFiles(listeners).Length != 0;
		}

		public void SetHandler(Action<string> handler, bool flag)
		{
			this.handler = handler;
			// With the flag set, listening starts by handing over the message the channel keeps.
			sendKept = flag;
		}

		public ChannelMode GetMode()
		{
			return mode;
		}

		public void SetMode(ChannelMode mode)
		{
			this.mode = mode;
		}

		public void StartListening()
		{
			if (listener != null)
			{
				return;
			}
			// This listener's own file, held open until Close: delete-on-close belongs to a handle, so
			// the shared message file is held by none and stays open to every other listener.
			string listeners = path + ".listeners";
			Directory.CreateDirectory(listeners);
			holder = new FileStream(Path.Combine(listeners, Guid.NewGuid().ToString("N")), FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose);
			string kept;
			lastId = Read(out kept);
			if (sendKept && kept != null)
			{
				Deliver(kept);
			}
			listener = new Thread(Listen);
			listener.IsBackground = true;
			listener.Start();
		}

		private void Listen()
		{
			while (!closed)
			{
				Thread.Sleep(50);
				string message;
				string id = Read(out message);
				if (id != null && id != lastId)
				{
					lastId = id;
					Deliver(message);
				}
			}
		}

		private void Deliver(string message)
		{
			Action<string> h = handler;
			if (h != null)
			{
				h(message);
			}
			Broker.RaiseMessageReceived(name, message);
		}

		public string ReadMessage()
		{
			string message;
			Read(out message);
			return message;
		}

		public bool SendMessage(string message)
		{
			// The id stands before and after the message, so a reader can tell a whole write.
			string id = Guid.NewGuid().ToString("N");
			byte[] data = Encoding.UTF8.GetBytes(id + message + id);
			for (int i = 0; i < 20; i++)
			{
				try
				{
					using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
					{
						fs.SetLength(0);
						fs.Write(data, 0, data.Length);
					}
					return true;
				}
				catch (IOException)
				{
					Thread.Sleep(10);
				}
				catch (UnauthorizedAccessException)
				{
					return false;
				}
			}
			return false;
		}

		private string Read(out string message)
		{
			message = null;
			string text;
			try
			{
				using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
				using (StreamReader reader = new StreamReader(fs, Encoding.UTF8))
				{
					text = reader.ReadToEnd();
				}
			}
			catch (IOException)
			{
				return null;
			}
			catch (UnauthorizedAccessException)
			{
				return null;
			}
			if (text.Length < 64 || text.Substring(0, 32) != text.Substring(text.Length - 32))
			{
				return null;
			}
			message = text.Substring(32, text.Length - 64);
			return text.Substring(0, 32);
		}

		public void Close()
		{
			closed = true;
			if (holder != null)
			{
				holder.Dispose();
				holder = null;
			}
		}
	}
}
