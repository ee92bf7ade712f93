/*
 * Downloads the current update package to the temp folder, with a progress view model driving the
 * window's percent display. When the download finishes, the package is either started as an
 * installer or extracted into the install folder, chosen by the ending of its file name. Both
 * paths end in Restart, which registers or launches the installed start file and then shuts the
 * application down. StartUpdate must run first because it sets installPath, which every later step
 * reads.
 */
using Dialogs2;
using EffectModel;
using JsonConfigs;
using LaunchModes;
using ProgressViewModels;
using ResourceStrings;
using ShellIntegration;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows;
using UpdateService;

namespace AppUpdater
{
	/// <summary>
	/// TaskbarSettingsControl.xaml 的交互逻辑
	/// </summary>
	public partial class UpdateWindow : Window
	{
		private ProgressViewModel viewModel;
		/// <summary>
		/// Set by StartUpdate to a folder named after the app, placed one level above the updater's
		/// own folder.
		/// </summary>
		private string installPath;
		public UpdateWindow()
		{
			InitializeComponent();
			this.viewModel = new ProgressViewModel();
			this.DataContext = viewModel;
		}

		public void StartUpdate()
		{
			// When no update info is returned, nothing starts and the window stays open.
			DownloadRequest bootInfo = UpdateManager.GetCurrentUpdateInfo();
			if (bootInfo != null)
			{
				Downloader downloadInfo = new Downloader();
				downloadInfo.OnProgeress(UpdateBootProgress);
				downloadInfo.OnCompleted(UpdateBootVersionCompleted);
				string filename = bootInfo.GetFileName();
				if (string.IsNullOrEmpty(filename))
				{
					// Falls back to the last URL segment, so a URL ending in /pkg.bin gives
					// pkg.bin.
					filename = Path.GetFileName(bootInfo.GetUrl());
				}
				string downPackage = Path.Combine(Path.GetTempPath(), filename);
				bootInfo.SetDownPath(downPackage);
				string appName = bootInfo.GetAppName();
				string root = AppDomain.CurrentDomain.BaseDirectory;
				// When BaseDirectory ends with a separator, GetDirectoryName only strips it and
				// GetParent then climbs one level, so C:\A\Updater\ gives root C:\A.
				string parentPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
				if (!string.IsNullOrEmpty(parentPath))
				{
					root = Directory.GetParent(parentPath).FullName;
				}
				this.installPath = Path.Combine(root, appName);
				// The callbacks are registered above, before the download starts.
				downloadInfo.DoAsyncDownLoadFiles(bootInfo);
			}
		}
		private void UpdateBootVersionCompleted(object sender, CompletedEventArgs ev)
		{
			viewModel.Percent = 1.0;
			string path = ev.GetDownloadInfo().GetWFilePathName().GetPackage();
			// The choice rests on the path's ending matching a string table entry; a path matching
			// neither does nothing further and the window stays open.
			if (path.EndsWith(StringTable.Get(8126)))
			{
				LaunchInstaller(path);
			}
			else if (path.EndsWith(StringTable.Get(8138)))
			{
				ZipUpdate(path);
			}
		}

		private void UpdateBootProgress(object sender, DownloadProgressEventArgs ev)
		{
			// Progress arrives as 0 to 100 and is scaled to a fraction because PercentStr
			// multiplies by 100 again: 45 becomes 0.45 and shows "45%".
			viewModel.Percent = ((DownLoadInfo)ev).GetProgress() / 100d;
		}
		public void LaunchInstaller(string path)
		{
			string args = StringTable.Get(8150) + installPath;
			try
			{
				Process bootProcess = Process.Start(path, args);
				// Exited is only raised when EnableRaisingEvents is true; the installer's exit
				// then triggers Restart.
				bootProcess.EnableRaisingEvents = true;
				bootProcess.Exited += new EventHandler(OnProcessExited);
			}
			catch (Exception ex)
			{
				MessageBoxHelper.ShowError(ex.Message);
			}
		}
		private void OnProcessExited(object sender, EventArgs e)
		{
			Restart();
		}

		/// <summary>
		/// Zip 处理
		/// </summary>
		private void ZipUpdate(string path)
		{
			// ExtractToDirectory fails when a target file already exists, so the old folder is
			// removed first.
			if (Directory.Exists(installPath))
			{
				Directory.Delete(installPath, true);
			}
			try
			{
				ZipFile.ExtractToDirectory(path, installPath);
				Thread.Sleep(100);
				File.Delete(path);
			}catch(Exception ex)
			{
				throw ex;
			}
			Restart();
		}

		private void Restart()
		{
			// Stays true only when the start file exists and HasExecutePermission returns false.
			bool toUpdate = true;
			string startPath = Path.Combine(installPath, StringTable.Get(8168));
			if (File.Exists(startPath))
			{
				if (PromptService.HasExecutePermission())
				{
					toUpdate = false;
					ContextMenuRegistrar.RegisterFileAsync(startPath);
				}
			}
			else
			{
				toUpdate = false;
				MessageBoxHelper.ShowError(StringTable.Get(8198) + startPath);
			}
			if (toUpdate)
			{
				EffectSettings startInfo = new EffectSettings();
				startInfo.SetOnlyUpdateBoot(true);
				startInfo.SetLaunchMode(LaunchMode.None);
				startInfo.SetLaunchLevel(LaunchLevel.Normal);
				startInfo.SetAppDataDir(new List<string>() { AppDomain.CurrentDomain.BaseDirectory });
				string json = JsonUtils.SerializeObject(startInfo, false);
				// Base64 turns the JSON into a single command-line argument, so its quotes and
				// spaces cannot split it.
				json = ArgumentEncoder.EncodeBase64(json);
				Process.Start(startPath, json);
			}
			// Runs in every branch; Invoke marshals Shutdown onto the UI thread because Restart
			// can be reached from the process Exited callback.
			this.Dispatcher.Invoke(() =>
			{
				Application.Current.Shutdown();
			});
		}
	}
}

namespace ProgressViewModels
{
	public class ProgressViewModel : ViewModelBase
	{
		private double percent;
		private string _percentStr;

		public double Percent { 
			get { return percent; }
			set { 
				percent = value;
				OnPropertyChanged(() => Percent);
				// PercentStr is computed from Percent, so it is notified whenever Percent changes.
				OnPropertyChanged(() => PercentStr);
			}
		}
		public string PercentStr {
			// For example, 0.456 becomes 45.6 and is shown as "46%".
			get { return (Percent * 100).ToString("0") + "%"; }
			set { _percentStr = value; }
		}
	}
}
