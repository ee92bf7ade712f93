extern alias ShellAsm;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using EffectModel;
using FileSystemChecks;
using JsonConfigs;
using LaunchModes;
using MessageBus;
using MessageBusFacade;
using Xunit;

namespace Tests.Start
{
	public class LaunchTests
	{
		[Theory]
		[InlineData(LaunchLevel.Default)]
		[InlineData(LaunchLevel.Normal)]
		[InlineData(LaunchLevel.Dark)]
		[InlineData(LaunchLevel.Win)]
		[InlineData(LaunchLevel.SaveSettings)]
		[InlineData(LaunchLevel.CleanTemp)]
		[InlineData(LaunchLevel.ShowError)]
		[InlineData(LaunchLevel.ShellCommand)]
		[InlineData(LaunchLevel.Debug)]
		[InlineData(LaunchLevel.StartCyneBexOnExit)]
		public void ArgumentEncodedAsTheUpdaterDoesDecodesAsMainDoes(LaunchLevel level)
		{
			// As TaskbarSettingsControl starts the program ...
			EffectSettings startInfo = new EffectSettings();
			startInfo.SetLaunchMode(LaunchMode.Folder);
			startInfo.SetLaunchLevel(level);
			startInfo.SetShowWindow(true);
			startInfo.SetAppDataDir(new List<string>() { @"C:\temp\old" });
			startInfo.SetPaths(new List<string>() { @"C:\a", @"D:\b" });
			string argument = ArgumentEncoder.EncodeBase64(JsonUtils.SerializeObject(startInfo, false));

			// ... and as Program.GetCommandLineTail and LoadEffectSettings read it back.
			EffectSettings settings = JsonHelper.FromArgument<EffectSettings>(ArgumentEncoder.Decode(argument));

			Assert.Equal(level, settings.GetLaunchLevel());
			Assert.Equal(LaunchMode.Folder, settings.GetLaunchMode());
			Assert.True(settings.GetShowWindow());
			Assert.Equal(@"C:\temp\old", settings.GetAppDataDir()[0]);
			Assert.Equal(new[] { @"C:\a", @"D:\b" }, settings.GetTargetPaths());
		}

		[Fact]
		public void AShellMenuRequestOpensTheMainWindowWithItsPaths()
		{
			// As the shell extension's Settings entry (ShellContextMenu2.ShowSettings) builds the
			// request and UpdateLauncher hands it to CyneBex.exe ...
			var request = new ShellAsm::CyneBex.Common.CommandRequest();
			request.SetPaths(new List<string> { @"C:\a" });
			request.SetMessageKind(ShellAsm::CyneBex.Common.MessageKind.Customize);
			string argument = ShellAsm::AppUpdate.UpdateLauncher.ToArgument(request);

			// ... and as Program.GetCommandLineTail and LoadEffectSettings read it.
			EffectSettings settings = JsonHelper.FromArgument<EffectSettings>(ArgumentEncoder.Decode(" " + argument));

			Assert.True(settings.GetShowWindow());
			Assert.Equal(new[] { @"C:\a" }, settings.GetTargetPaths());
		}

		[Fact]
		public void TheShellMenuAboutRequestAsksForTheAboutWindow()
		{
			// As ShellContextMenu2.ShowAbout builds the request; Main then shows the about window.
			var request = new ShellAsm::CyneBex.Common.CommandRequest();
			request.SetShowAbout(true);
			string argument = ShellAsm::AppUpdate.UpdateLauncher.ToArgument(request);

			Assert.True(JsonHelper.FromArgument<EffectSettings>(ArgumentEncoder.Decode(" " + argument)).GetShowAbout());
		}

		[Fact]
		public void SaveSettingsReachesTheRunningInstanceOnlyWhenItsChannelExists()
		{
			string channel = "test-" + Guid.NewGuid().ToString("N");
			// No running instance: Main finds no channel and starts normally.
			Assert.False(FileCheck.Exists(channel));

			// A running main window listens on the channel, as DesktopShell.MainWindow2 does.
			var received = new BlockingCollection<string>();
			ConfigStore.Subscribe(channel, received.Add, false);
			Assert.True(FileCheck.Exists(channel));

			EffectSettings settings = new EffectSettings();
			settings.SetLaunchLevel(LaunchLevel.SaveSettings);
			settings.SetLaunchMode(LaunchMode.North);
			// The second instance's Main saves them on the channel from its own process.
			Tests.Common.BrokerTests.SendFromOtherProcess(channel, JsonHelper.Serialize(settings).Replace("\"", "\\\""));

			Assert.True(received.TryTake(out string json, 5000));
			Assert.Equal(LaunchMode.North, JsonHelper.Deserialize<EffectSettings>(json).GetClipboardFlag());
			Broker.CloseChannel(channel, false);
			Assert.False(FileCheck.Exists(channel));
		}
	}
}
