using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;

namespace WallpaperApp
{
	public class WallpaperApplication : Application
	{
		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void SetStartupUri()
		{
			StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
		}

		[STAThread]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public static void Main()
		{
			WallpaperApplication app = new WallpaperApplication();
			app.SetStartupUri();
			app.Run();
		}
	}

}
