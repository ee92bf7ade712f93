using System.IO;
using Arguments;
using CommandLine;
using CommandLineHelp;
using CyneBex.Cmd;
using CyneBex.Shell;
using Newtonsoft.Json;
using ReportingApp;
using ShellIntegration;
using Xunit;

namespace Tests.Settings
{
	public class RepairToolTests
	{
		[Fact]
		public void RepairOfAModuleThatIsNotThereIsReported()
		{
			string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Shell.dll");
			// What the repair page asks Colors.exe (ContextMenuRegistrar.RemovePathsAsync) ...
			var request = new RegistryCommandBuilder();
			request.SetRemovePaths(new[] { missing });
			var result = ArgumentReader.ReadOptions(new[] { ArgumentEncoder.Encode(JsonConvert.SerializeObject(request)) }, out _);

			// ... and what Colors.exe does with it.
			Assert.True(ContextMenuHandler.Execute(Assert.IsType<Parsed<CyneBexOption>>(result).Value));
			Assert.Contains(Reporter.GetErrors(), error => error.StartsWith(missing));
		}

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
