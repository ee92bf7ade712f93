using WallpaperApp;
using WallpaperCore;
using Xunit;

namespace Tests.Wallpaper
{
	// WallpaperPlayer holds a MediaElement (no WPF under Mono): the tests take the steps of its
	// ParseCommand and the main program's SetWallpaper as written there.
	public class WallpaperCommandTests
	{
		private static string Build(PlaybackState state) => ArgumentEncoder.Encode(JsonHelper.Serialize((object)state));

		private static ParsedCommand Parse(string data) => ArgumentEncoder.Decode(data).ToDataFromJsonString<ParsedCommand>();

		[Fact]
		public void SetWallpaperCommandReachesThePlayerOfTheChosenScreen()
		{
			// The order of the video page's Set button: path, mute, screen, send, then the id.
			PlaybackState state = new PlaybackState();
			state.SetStatus(WallpaperStatus.Playing);
			state.SetPath(@"C:\Videos\sea.mp4");
			state.SetMute(true);
			state.SetVolume(2);
			ParsedCommand first = Parse(Build(state));
			state.SetId("sea");

			Assert.Equal(CommandKind.PlayOnlyOneVideo, first.GetPlayTarget());
			Assert.Equal(2, first.GetPlayerID());
			Assert.True(first.GetAllowBackgroundColor());
			Assert.Equal(@"C:\Videos\sea.mp4", first.TakeFirstPathWithinIdFromContentsAfterCheck());

			// The next wallpaper goes out with the previous id and still carries its own path.
			state.SetPath(@"D:\forest.mkv");
			ParsedCommand second = Parse(Build(state));
			Assert.Equal(new[] { "sea" }, second.Ids);
			Assert.Equal(@"D:\forest.mkv", second.TakeFirstPathWithinIdFromContentsAfterCheck());
		}

		[Theory]
		[InlineData(WallpaperStatus.Stopped, CommandKind.StopVideoPlayback, false)]
		[InlineData(WallpaperStatus.MuteChanged, CommandKind.ColorMute, true)]
		[InlineData(WallpaperStatus.MuteChanged, CommandKind.ColorMute, false)]
		public void StopAndMuteForAScreenReachTheirHandler(WallpaperStatus status, CommandKind kind, bool mute)
		{
			PlaybackState state = new PlaybackState();
			state.SetStatus(status);
			state.SetMute(mute);
			state.SetVolume(3);

			ParsedCommand command = Parse(Build(state));

			Assert.Equal(kind, command.GetPlayTarget());
			Assert.Equal(3, command.GetPlayerID());
			Assert.Equal(mute, command.GetAllowBackgroundColor());
		}

		[Fact]
		public void PlayerReadsItsDebugSample()
		{
			ParsedCommand command = "{\"play_target\":1,\"allow_background_color\":1,\"ids\":[\"NYT7j7bLfy39LwpN3atWAQ\"],\"contents\":[{\"content_id\":\"NYT7j7bLfy39LwpN3atWAQ\",\"path\":\"/home/user/v.mp4\",\"frame_size\":\"0x0x2160x3840\"}],\"frame_streams\":[]}".ToDataFromJsonString<ParsedCommand>();

			Assert.Equal(CommandKind.PlayOnlyOneVideo, command.GetPlayTarget());
			Assert.Equal(1, command.GetPlayerID());
			Assert.True(command.GetAllowBackgroundColor());
			Assert.Equal("/home/user/v.mp4", command.TakeFirstPathWithinIdFromContentsAfterCheck());
		}
	}
}
