/*
 * Starts the application from a command line that may carry encoded effect settings, which are
 * decoded and stored in EffectState before the launch level picks a path. Saving settings, showing
 * an error dialog and handling a shell command end the launch early, while temp cleanup carries on
 * into normal startup. After initialization and loading logins, the settings choose between the
 * about window, a main window run by MainApplication, or a windowless icon command followed by
 * shutdown. Any exception is reported and shown in a message box.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using App.ErrorHandling;
using Configuration;
using Diagnostics2;
using EffectModel;
using ErrorModel;
using FileSystemChecks;
using IconChecks;
using LaunchModes;
using Lifetime;
using Maintenance;
using ResourceStrings;
using TimingHooks;
using VisualEffects;
using WpfHost;

namespace Launcher
{
    public class Program
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
		[STAThread]
		public static int Main (string[] args)
		{
			try
			{
				PerfProbe.Begin(StringTable.Get(5024));

				GlobalExceptionHandler.RegisterHandlers();

				PerfProbe.Begin(StringTable.Get(5030));
				string command = GetCommandLineTail();
				// With no argument tail, nothing is loaded and the switch reads whatever settings
				// EffectState already holds.
				if (!string.IsNullOrEmpty(command))
				{
					LoadEffectSettings(command);
				}
				switch(EffectState.GetEffectSettings().GetLaunchLevel())
				{
			                case LaunchLevel.SaveSettings:
			                    // When the file is missing, the case breaks and startup goes on as
			                    // a normal launch instead of exiting.
			                    if (!FileCheck.Exists(StringTable.Get(4850)))
			                        break;
			                    string settingsJson = JsonHelper.Serialize(EffectState.GetEffectSettings());
			                    ConfigStore.Save(StringTable.Get(4850), settingsJson);
			                    AppShutdown.Exit();
			                    // This is the only path that returns 0; every other way out, the
			                    // catch included, returns 1.
			                    return 0;
			                case LaunchLevel.CleanTemp:
			                    TempFolderCleaner.DeleteTempFolder();
			                    break;
			                default:
				                break;
				}

				PerfProbe.Begin(StringTable.Get(5036));
				// EnsureInitialized loads the theme resource dictionary only on its first call, so
				// later calls here or in OnStartup do nothing.
				MainApplication.Singleton.Initialize();

				if (EffectState.GetEffectSettings().GetLaunchLevel() == LaunchLevel.ShowError)
				{
					// The argument is a JSON error whose button and icon numbers are cast straight
					// to the WPF and dialog enums.
					var je = JsonHelper.Deserialize<JsonError>(EffectState.GetEffectSettings().GetArgument());
					Dialogs2.MessageBoxHelper.Show(je.GetMessage(), je.GetTitle(),
						(MessageBoxButton)je.GetButtons(), (MessageEnums.MessageIcon)je.GetIcon());
					return 1;
				}
				if(EffectState.GetEffectSettings().GetLaunchLevel() == LaunchLevel.ShellCommand)
				{
					if (EffectState.GetEffectSettings().GetArgument() == StringTable.Get(5042))
					{
						// Waited for, since returning ends the process and the scheduled start with it.
						ShellIntegration.ContextMenuRegistrar.ScheduleRegistration().Wait();
					}
					return 1;
				}
				LoginManager.Load();
				// The shell extension's About entry asks for the about window only.
				if (EffectState.GetEffectSettings().GetShowAbout())
				{
					WindowManagement.WindowManager.ShowAbout();
					return 1;
				}

				if (EffectState.GetEffectSettings().GetShowWindow())
				{
					Window window = App.Startup.AppLauncher.CreateWindowFor(EffectState.GetEffectSettings());
					PerfProbe.AttachWindow(ref window);
					window.WindowStartupLocation = WindowStartupLocation.CenterScreen;

					PerfProbe.Begin(StringTable.Get(5088));

					UpdateChecks.UpdateChecker.CheckForUpdates(EffectState.GetEffectSettings().GetShowWindow());

					PerfProbe.Begin(StringTable.Get(5094));
					MainApplication.Singleton.Run(window);
				}
				else
				{
					UpdateChecks.UpdateChecker.CheckForUpdatesOnStartup();
					RunIconCommand(EffectState.GetEffectSettings());
					Lifetime.AppShutdown.Exit();
				}
			}
			catch(Exception e)
			{
				ErrorReporter.Report(e, null);
				System.Windows.Forms.MessageBox.Show(StringTable.Get(5100) + e.Message);
			}
			return 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void LoadEffectSettings (string file)
		{
			try
			{
				PerfProbe.End();
				// If parsing throws, SetEffectSettings is never reached, so EffectState keeps its
				// earlier settings and only a warning is logged.
				EffectState.SetEffectSettings(JsonHelper.FromArgument<EffectSettings>(file));
			}
			catch(Exception)
			{
				ErrorReporter.Warn(StringTable.Get(5116) + file);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void RunIconCommand (EffectSettings settings)
		{
			if (settings == null)
				return;
			EffectState.SetEffectSettings(settings);
			// Only Debug and StartCyneBexOnExit run a check; any other level just stores the
			// settings.
			if (EffectState.GetEffectSettings().GetLaunchLevel() == LaunchLevel.Debug)
			{
				IconStatusChecker.ValidateIconPath();
			}
			else if (EffectState.GetEffectSettings().GetLaunchLevel() == LaunchLevel.StartCyneBexOnExit)
			{
				IconStatusChecker.IsIconEnabled();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetCommandLineTail ()
		{
			string command = null;
			string[] args = Environment.GetCommandLineArgs();
			// With only the executable path in args, command stays null and Main skips loading
			// settings.
			if (args.Length >= 2)
			{
				// The executable path is wrapped on both sides in the same table string, and every
				// such occurrence is cut from the raw command line, leaving the argument text with
				// its surrounding whitespace.
				string appPath = StringTable.Get(5164) + args[0] + StringTable.Get(5164);
				command = Environment.CommandLine.Replace(appPath, "");
			}
			try
			{
				if (!string.IsNullOrEmpty(command))
				{
					command = ArgumentEncoder.Decode(command);
				}
			}
			catch (Exception)
			{
				// A decode failure is logged and the undecoded text is still returned, so
				// LoadEffectSettings then tries to parse it.
				ErrorReporter.Error(StringTable.Get(5170) + command);
			}
			return command;
		}
    }
}
