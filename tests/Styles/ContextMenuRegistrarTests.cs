using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using CyneBex.Icons;
using ShellIntegration;
using Xunit;

namespace Tests.Styles
{
	/// <summary>
	/// RunElevatedAsync itself cannot be compiled under Mono (it calls MessageBoxHelper, whose result
	/// type is WPF's MessageBoxResult), so its steps are taken here in its order: the request id is
	/// set, the encoded request goes to Colors.exe, and the registrar's own subscription to the reply
	/// channel decides which reply ends the wait.
	/// </summary>
	public class ContextMenuRegistrarTests
	{
		private static readonly string ColorsExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Colors.exe");

		private static object Field(string name) => typeof(ContextMenuRegistrar).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

		private static void RunColors(RegistryCommandBuilder request)
		{
			using (Process helper = Process.Start(new ProcessStartInfo(ColorsExe, ArgumentEncoder.Encode(JsonHelper.Serialize(request))) { UseShellExecute = false }))
			{
				Assert.True(helper.WaitForExit(30000), "helper exit");
			}
		}

		[Fact]
		public void AStyleForTwoFoldersReachesColorsExeAndOnlyTheReplyWithItsIdEndsTheWait()
		{
			string root = Path.Combine(Path.GetTempPath(), "styles-" + Guid.NewGuid().ToString("N"));
			string first = Directory.CreateDirectory(Path.Combine(root, "first")).FullName;
			string second = Directory.CreateDirectory(Path.Combine(root, "second")).FullName;
			string icon = Path.Combine(root, "red.ico");
			new IconImage(new Bitmap(16, 16)).SaveToFile(icon);
			try
			{
				RuntimeHelpers.RunClassConstructor(typeof(ContextMenuRegistrar).TypeHandle);
				var wait = (EventWaitHandle)Field("_waitHandle");
				RegistryCommandBuilder style = PromptService.BuildStyleArgs(new[] { first, second }, icon, "Red");
				string requestId = Guid.NewGuid().ToString();
				typeof(ContextMenuRegistrar).GetField("_requestId", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, requestId);
				style.SetRequestId(requestId);
				wait.Reset();

				// A reply to another request (an overlay number Colors.exe refuses) is dropped.
				var other = PromptService.BuildOverlayArgs(new[] { root }, IconType2.None, null);
				other.SetOverlay(16);
				other.SetRequestId(Guid.NewGuid().ToString());
				RunColors(other);
				Assert.False(wait.WaitOne(3000), "other reply");
				Assert.Null(Field("_response"));

				RunColors(style);
				Assert.True(wait.WaitOne(5000), "own reply");
				var reply = (ServerResponse)Field("_response");
				Assert.Equal(requestId, reply.GetRequestId());
				Assert.True(reply.IsSuccess(), "success");
				foreach (string folder in new[] { first, second })
				{
					Assert.Contains(File.ReadAllLines(Path.Combine(folder, "desktop.ini")), line => line.StartsWith("IconResource="));
				}
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}
	}
}
