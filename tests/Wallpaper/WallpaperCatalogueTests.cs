using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ScreenWallpaperData;
using WallpaperApp;
using WallpaperCore;
using WallpaperModels;
using Xunit;

namespace Tests.Wallpaper
{
	// WallpaperViewModel and DownloadableWallpaper carry WPF Visibility (not loadable under Mono):
	// these follow the steps of its LoadRemoteData, AddOrReplaceWallpaperInfo and RestoreWallpapers.
	public class WallpaperCatalogueTests
	{
		[Fact]
		public void StoredWallpaperOfAScreenPlaysAgainOnRestore()
		{
			PlaybackState state = new PlaybackState();
			state.SetPath(@"C:\Videos\sea.mp4");
			state.SetId("sea");
			state.SetMute(true);
			state.SetVolume(2);
			string file = Path.GetTempFileName();
			FileStorage.Save(new List<IPlaybackControl> { JsonHelper.ConvertTo<IPlaybackControl>(state) }, file, true);

			IPlaybackControl stored = FileStorage.Load<List<IPlaybackControl>>(file, true)[0];
			PlaybackState restored = JsonHelper.ConvertTo<PlaybackState>(stored);
			restored.SetStatus(WallpaperStatus.Playing);
			ParsedCommand command = ArgumentEncoder.Decode(ArgumentEncoder.Encode(JsonHelper.Serialize((object)restored))).ToDataFromJsonString<ParsedCommand>();
			File.Delete(file);

			Assert.Equal(2, stored.GetScreenNumber());
			Assert.Equal("sea", stored.GetSelectedWallpaperId());
			Assert.Equal(CommandKind.PlayOnlyOneVideo, command.GetPlayTarget());
			Assert.Equal(2, command.GetPlayerID());
			Assert.True(command.GetAllowBackgroundColor());
			Assert.Equal(@"C:\Videos\sea.mp4", command.TakeFirstPathWithinIdFromContentsAfterCheck());
		}

		[Fact]
		public void DownloadedListIsReadAndAnAddressThatFailsGivesNothing()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string prefix = "http://127.0.0.1:" + port + "/";
			HttpListener server = new HttpListener();
			server.Prefixes.Add(prefix);
			server.Start();
			Task.Run(() =>
			{
				HttpListenerContext context = server.GetContext();
				byte[] body = Encoding.UTF8.GetBytes(ArgumentEncoder.Encode("[{\"Id\":\"a\",\"Name\":\"Sea\",\"WallpaperUrl\":\"http://127.0.0.1/a.mp4\"},{\"Id\":\"b\",\"RemoteDelete\":true}]"));
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			});

			string text = FileHelper.DownloadString(prefix + "list");
			server.Stop();
			List<WallpaperItem> items = JsonHelper.Deserialize<List<WallpaperItem>>(ArgumentEncoder.Decode(text));

			Assert.Equal(new[] { "a", "b" }, items.ConvertAll(x => x.Id));
			Assert.Equal("Sea", items[0].Name);
			Assert.True(items[1].RemoteDelete);
			Assert.Null(FileHelper.DownloadString(prefix + "list"));
		}
	}
}
