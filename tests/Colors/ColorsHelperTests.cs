using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Arguments;
using MessageBus;
using CommandLine;
using CommandLineHelp;
using CyneBex.Cmd;
using CyneBex.Icons;
using EffectAvailability;
using Newtonsoft.Json;
using ReportingApp;
using ResourceStrings;
using FolderRecordSources;
using ShellIntegration;
using Xunit;

namespace Tests.Colors
{
	public class ColorsHelperTests
	{
		private static CyneBexOption Parsed(ParserResult<CyneBexOption> result)
		{
			return Assert.IsType<Parsed<CyneBexOption>>(result).Value;
		}

		[Fact]
		public void OptionsComeFromThePlainCommandLine()
		{
			var options = Parsed(ArgumentReader.ReadOptions(new[] { "--paths", @"C:\a b", @"D:\c", "--style", "#FF0000", "--stylename", "Red", "--install", "x", "--autorun", "1" }, out RegistryCommandBuilder command));

			Assert.Null(command);
			Assert.Equal(new[] { @"C:\a b", @"D:\c" }, options.Paths);
			Assert.Equal("#FF0000", options.Style);
			Assert.Equal("Red", options.StyleName);
			Assert.Equal(new[] { "x" }, options.Install);
			Assert.Equal(1, options.AutoRun);
			Assert.Equal(-1, options.Overlay);
			Assert.Empty(options.UnInstall);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void OptionsComeFromTheEncodedRequest(bool relaunched)
		{
			var request = new RegistryCommandBuilder();
			request.SetRequestId("42");
			request.SetPaths(new[] { @"C:\路径" });
			request.SetOverlay(3);
			request.SetEnableItems(new[] { "RightMenu" });
			request.SetAutoRunState(-1);
			request.SetCmdType("Beats");
			request.SetCmdLine(@"C:\x.exe");
			string argument = ArgumentEncoder.Encode(JsonConvert.SerializeObject(request));
			// RestartHelper's elevated relaunch encodes the arguments again with "&pid=".
			if (relaunched)
			{
				argument = ArgumentEncoder.Encode(argument + "&pid=-1");
			}

			var options = Parsed(ArgumentReader.ReadOptions(new[] { argument }, out RegistryCommandBuilder command));

			Assert.Equal("42", command.GetRequestId());
			Assert.Equal(new[] { @"C:\路径" }, options.Paths);
			Assert.Equal(3, options.Overlay);
			Assert.Equal(-1, options.AutoRun);
			Assert.Equal(new[] { "RightMenu", "Beats" }, options.Install);
			Assert.Equal(new[] { @"C:\x.exe" }, options.Data);
			Assert.Empty(options.RepairFile);
			Assert.Null(options.Style);
		}

		[Fact]
		public void ExecuteStylesFoldersWithAnIconAndResetsThem()
		{
			string root = Path.Combine(Path.GetTempPath(), "colors-" + Guid.NewGuid().ToString("N"));
			string first = Directory.CreateDirectory(Path.Combine(root, "one")).FullName;
			string second = Directory.CreateDirectory(Path.Combine(root, "two")).FullName;
			string missing = Path.Combine(root, "missing");
			string icon = Path.Combine(root, "red.ico");
			new IconImage(new Bitmap(16, 16)).SaveToFile(icon);
			try
			{
				var style = Parsed(ContextMenuHandler.ParseOptions(new[] { "--paths", first, second, missing, "--style", icon }));
				Assert.True(ContextMenuHandler.Execute(style));
				foreach (string folder in new[] { first, second })
				{
					// The icon is copied beside the folder or named where it is, as the save mode says.
					string line = Assert.Single(File.ReadAllLines(Path.Combine(folder, "desktop.ini")), text => text.StartsWith("IconResource="));
					Assert.EndsWith(",0", line);
					Assert.Equal(File.ReadAllBytes(icon), File.ReadAllBytes(Path.Combine(folder, line.Substring(13, line.Length - 15))));
				}
				Assert.False(Directory.Exists(missing));
				// The record pages (and the shell extension) list what Colors.exe styled.
				var records = FolderRecordSource.Instance.GetRecords();
				Assert.All(new[] { first, second }, folder => Assert.Equal(icon, Assert.Single(records, record => record.Path == folder).IconPath));

				// A record page rewrites the file (dropping a path that is gone); what Colors.exe keeps
				// in it survives, so its next rewrite still names the icon of the other folder.
				FolderRecordSource.Instance.RemoveRecords(new List<string> { missing });
				Assert.True(ContextMenuHandler.Execute(Parsed(ContextMenuHandler.ParseOptions(new[] { "--paths", second, "--default" }))));
				Assert.Equal(icon, Assert.Single(FolderRecordSource.Instance.GetRecords(), record => record.Path == first).IconPath);

				var reset = Parsed(ContextMenuHandler.ParseOptions(new[] { "--paths", first, missing, "--default" }));
				Assert.True(ContextMenuHandler.Execute(reset));
				foreach (string folder in new[] { first, second })
				{
					Assert.Empty(Directory.GetFileSystemEntries(folder));
				}
				Assert.Contains(Reporter.GetErrors(), error => error.Contains(missing));
				Assert.DoesNotContain(FolderRecordSource.Instance.GetRecords(), record => record.Path == first || record.Path == second);
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void AResetKeepsAProgramThatGivesTheFolderItsIcon()
		{
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "colors-" + Guid.NewGuid().ToString("N"))).FullName;
			try
			{
				File.WriteAllText(Path.Combine(folder, "app.exe"), "");
				File.WriteAllLines(Path.Combine(folder, "desktop.ini"), new[] { "[.ShellClassInfo]", "IconResource=app.exe,0" });

				Assert.True(ContextMenuHandler.Execute(Parsed(ContextMenuHandler.ParseOptions(new[] { "--paths", folder, "--default" }))));

				Assert.Equal(new[] { Path.Combine(folder, "app.exe") }, Directory.GetFileSystemEntries(folder));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void AnOverlayAbove15IsRefused()
		{
			var options = Parsed(ContextMenuHandler.ParseOptions(new[] { "--paths", Path.GetTempPath(), "--overlay", "16" }));

			Assert.True(ContextMenuHandler.Execute(options));
			Assert.Contains("S5978", Reporter.GetErrors());
		}

		[Fact]
		public void ABadOptionGivesTheHelpText()
		{
			var result = ContextMenuHandler.ParseOptions(new[] { "--nosuch" });

			Assert.IsType<NotParsed<CyneBexOption>>(result);
			string help = HelpTextBuilder.GetHelpText(result);
			Assert.Contains("nosuch", help);
			Assert.Contains("--paths", help);
			Assert.Contains("--overlay", help);
		}

		[Theory]
		[InlineData("foo")]
		[InlineData("exit")]
		[InlineData("IA==")]
		public void AStrayWordGivesTheHelpText(string word)
		{
			var result = ArgumentReader.ReadOptions(new[] { word }, out RegistryCommandBuilder command);

			Assert.Null(command);
			Assert.IsType<NotParsed<CyneBexOption>>(result);
			Assert.Contains("--paths", HelpTextBuilder.GetHelpText(result));
		}

		[Fact]
		public void TheVipEffectNeedsAFolderIconOfItsOwnWhoseFileExists()
		{
			string root = Path.Combine(Path.GetTempPath(), "colors-" + Guid.NewGuid().ToString("N"));
			string own = Directory.CreateDirectory(Path.Combine(root, "own")).FullName;
			string plain = Directory.CreateDirectory(Path.Combine(root, "plain")).FullName;
			string gone = Directory.CreateDirectory(Path.Combine(root, "gone")).FullName;
			try
			{
				new IconImage(new Bitmap(16, 16)).SaveToFile(Path.Combine(own, "own.ico"));
				foreach (string folder in new[] { own, gone })
				{
					File.WriteAllLines(Path.Combine(folder, "desktop.ini"), new[] { "[.ShellClassInfo]", "IconResource=own.ico,0" });
				}

				Assert.True(EffectChecker.VipEffect(own, StyleTargetKinds.ItemType.BasePad));
				Assert.False(EffectChecker.VipEffect(plain, StyleTargetKinds.ItemType.BasePad));
				Assert.False(EffectChecker.VipEffect(gone, StyleTargetKinds.ItemType.BasePad));
				// The colour is drawn over the folder's own icon (the Windows icons are not there under Mono).
				Assert.True(ContextMenuHandler.Execute(Parsed(ContextMenuHandler.ParseOptions(new[] { "--paths", own, "--style", "#FF0000" }))));
				Assert.DoesNotContain("IconResource=own.ico,0", File.ReadAllLines(Path.Combine(own, "desktop.ini")));
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void TheReplyReachesTheWaitingSubscriberWithItsRequestId()
		{
			ServerResponse reply = null;
			var received = new ManualResetEvent(false);
			Broker.Subscribe(StringTable.GetString(24810), message =>
			{
				reply = JsonConvert.DeserializeObject<ServerResponse>(message);
				received.Set();
			}, false);
			var request = new RegistryCommandBuilder();
			request.SetRequestId(Guid.NewGuid().ToString());
			request.SetPaths(new[] { Path.GetTempPath() });
			request.SetOverlay(16);
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Colors.exe");
			string argument = ArgumentEncoder.Encode(JsonConvert.SerializeObject(request));
			// As ContextMenuRegistrar does: Colors.exe runs in its own process (under Mono, through mono).
			bool mono = Type.GetType("Mono.Runtime") != null;
			using (Process helper = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + argument : argument) { UseShellExecute = false }))
			{
				Assert.True(helper.WaitForExit(30000));
			}

			Assert.True(received.WaitOne(5000));
			Assert.Equal(request.GetRequestId(), reply.GetRequestId());
			Assert.False(reply.IsSuccess());
			Assert.Equal(ShellIntegration.ItemKind.Error, reply.GetCheckResults().Single().GetKind());
			Assert.Equal("S5978", reply.GetCheckResults().Single().GetMessage());
		}
	}
}
