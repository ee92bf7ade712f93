using CyneBex.Shell;
using Xunit;

namespace Tests.Settings
{
	public class RepairToolTests
	{
		[Fact]
		public void Windows11SwitchIsWrittenAndRemovedInTheUsersRegistry()
		{
			bool before = Win11ThumbnailViewHelper.CheckGodModeState();
			try
			{
				Assert.True(Win11ThumbnailViewHelper.TrySetGodModeState(true));
				Assert.True(Win11ThumbnailViewHelper.CheckGodModeState());
				Assert.True(Win11ThumbnailViewHelper.TrySetGodModeState(false));
				Assert.False(Win11ThumbnailViewHelper.CheckGodModeState());
				// Removing a switch that is not set is no failure.
				Assert.True(Win11ThumbnailViewHelper.TrySetGodModeState(false));
			}
			finally
			{
				Win11ThumbnailViewHelper.TrySetGodModeState(before);
			}
		}
	}
}
