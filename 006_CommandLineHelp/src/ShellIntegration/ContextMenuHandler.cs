/*
 * Turns parsed command-line options into shell-integration actions: starting or stopping a Windows
 * service, autorun registration, COM registration of shell modules, install/uninstall of feature
 * groups, folder icon and overlay styling, and removal of overlay registry entries. ParseOptions
 * builds the options object, and Execute reads it and runs each requested action in a fixed order,
 * mostly by calling into installer, registrar and styling helpers. ApplyInstallOption is the
 * shared dispatcher for install and uninstall names, and the nested CommandMatcher decides which
 * branch a name takes. Results are written to the logger and problems to the error reporter, while
 * most entry points return true whatever happened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using ShellIntegration;
using CommandLine;

namespace ShellIntegration
{
    public class ContextMenuHandler
    {
        /// <summary>
        /// Static backing store for the Options property, shared process-wide by every caller of
        /// this class.
        /// </summary>
        private static CyneBex.Cmd.CyneBexOption currentOptions;
        private static bool quietMode;
        /// <summary>
        /// Registry subkey path under the local machine hive whose child keys DeleteOverlayEntry
        /// removes.
        /// </summary>
        private static string path = Localization.Messages.Q6ZWDgSF1v(6002);

        public static CyneBex.Cmd.CyneBexOption Options
        {
            get => currentOptions;
            set => currentOptions = value;
        }

        public static bool Quiet
        {
            get => quietMode;
            set => quietMode = value;
        }

        /// <summary>
        /// Runs the full uninstall sequence in a fixed order: RestartHelper.Restart with a null
        /// argument and true, stopping the service, running the install branch of
        /// ApplyInstallOption with option false, then CopyBundledFiles.
        /// </summary>
        public static void UninstallAll()
        {
            ProcessRelaunch.RestartHelper.Restart(null, true);

            WindowsServiceControl.ServiceCommandRunner.StopService();

            // The name passed here is the same message that CommandMatcher.IsInstallCommand
            // compares against, and a null filter is enough because that branch never reads the
            // filter.
            ApplyInstallOption(false, Localization.Messages.Q6ZWDgSF1v(5184), null);

            Bootstrap.Installer.CopyBundledFiles();
        }

        /// <summary>
        /// Maps true to starting the Windows service and false to stopping it; both Execute and the
        /// install branch of ApplyInstallOption route through this.
        /// </summary>
        public static void ToggleService(bool option)
        {
            if (option)
            {
                WindowsServiceControl.ServiceCommandRunner.StartService();
            }
            else
            {
                WindowsServiceControl.ServiceCommandRunner.StopService();
            }

            return;
        }

        public static ParserResult<CyneBex.Cmd.CyneBexOption> ParseOptions(string[] args)
        {
            // Setting HelpWriter to null makes the parser write no help or error text itself, so
            // callers must inspect the returned ParserResult for errors.
            var parser = new Parser(with => with.HelpWriter = null);

            return parser.ParseArguments<CyneBex.Cmd.CyneBexOption>(args);
        }

        /// <summary>
        /// Runs each requested action in a fixed order: service, autorun, install/uninstall lists,
        /// paths, built-in registration, repair, overlay deletion, then file-name logging. Each
        /// step runs only if its option is set, and the method returns true even when a step fails.
        /// </summary>
        public static bool Execute(CyneBex.Cmd.CyneBexOption options)
        {
            // AutoRun and WinService use 0 for "leave alone"; for both, the value 1 means enable
            // or start, and any other non-zero value means disable or stop.
            var bVisible = options.AutoRun != 0;
            var hasRegistry = options.Install.Any() || options.UnInstall.Any();
            var hasPath = options.Paths.Any();
            var hasFile = !string.IsNullOrEmpty(options.FileName);
            var hasBuilding = options.BuiltIn.Any() || options.UnBuiltIn.Any();
            var hasRepair = options.RepairFile.Any();
            var hasDeleteOverlay = !string.IsNullOrEmpty(options.DeleteOverlay);
            var hasWinService = options.WinService != 0;

            if (hasWinService)
            {
                string defaultValue = Localization.Messages.Q6ZWDgSF1v(5194);
                LoggingApp.Logger.LogSafely(defaultValue + (hasWinService ? Localization.Messages.Q6ZWDgSF1v(5216) : Localization.Messages.Q6ZWDgSF1v(5208)));

                // For example, WinService 1 starts the service, while WinService 2 (or -1) stops
                // it.
                ToggleService(options.WinService == 1);
            }

            if (bVisible)
            {
                // The autorun target is resolved against the application's base directory, so it
                // names a file in the install folder and not the current working directory.
                RunKeySetup.AutoRunRegistrar.SetAutoRun(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Localization.Messages.Q6ZWDgSF1v(5224)), options.AutoRun == 1);
            }

            if (hasRegistry)
            {
                ProcessInstallList(options);
            }

            if (hasPath)
            {
                ProcessPaths(options);
            }

            if (hasBuilding)
            {
                ProcessBuiltIn(options);
            }

            if (hasRepair)
            {
                RepairFiles(options);
            }

            if (hasDeleteOverlay)
            {
                DeleteOverlayEntry(options);
            }

            if (hasFile)
            {
                LoggingApp.Logger.LogSafely(Localization.Messages.Q6ZWDgSF1v(5254) + options.FileName);
            }

            return true;
        }

        /// <summary>
        /// Registers every module listed in BuiltIn, then unregisters every module listed in
        /// UnBuiltIn, with true as the third argument in both calls. It then pauses 100 ms and asks
        /// the shell to refresh, even when both lists were empty, and always returns true.
        /// </summary>
        internal static bool ProcessBuiltIn(CyneBex.Cmd.CyneBexOption options)
        {
            var build = options.BuiltIn;
            if (build != null && build.Count() > 0)
            {
                LoggingApp.Logger.LogSafely(Localization.Messages.Q6ZWDgSF1v(5276) + string.Join(Localization.Messages.Q6ZWDgSF1v(5294), build));
                foreach (var dllFile in build)
                {
                    ShellModuleRegistration.ShellModuleRegistrar.SetComRegistration(dllFile, true, true);
                }
            }

            var unbuild = options.UnBuiltIn;
            if (unbuild.Count() > 0)
            {
                LoggingApp.Logger.LogSafely(Localization.Messages.Q6ZWDgSF1v(5300) + string.Join(Localization.Messages.Q6ZWDgSF1v(5294), unbuild));
                foreach (var dllFile in unbuild)
                {
                    ShellModuleRegistration.ShellModuleRegistrar.SetComRegistration(dllFile, false, true);
                }
            }

            Thread.Sleep(100);

            ShellRefreshCalls.ShellRefresher.RefreshShell();

            return true;
        }

        /// <summary>
        /// Checks each listed module with xXFJVDQ5lve. If the first entry equals a special message,
        /// the whole list is replaced by every module file from PathTypeChecker.GetAllModuleFiles.
        /// </summary>
        internal static bool RepairFiles(CyneBex.Cmd.CyneBexOption options)
        {
            IEnumerable<string> memberFilter = options.RepairFile;
            if (memberFilter != null && memberFilter.Count() > 0)
            {
                if (memberFilter.ToList()[0] == Localization.Messages.Q6ZWDgSF1v(5322))
                {
                    memberFilter = IconFileTypes.PathTypeChecker.GetAllModuleFiles();
                }

                LoggingApp.Logger.LogSafely(Localization.Messages.Q6ZWDgSF1v(5328) + string.Join(Localization.Messages.Q6ZWDgSF1v(5294), memberFilter));

                var changed = false;
                foreach (var dllFile in memberFilter)
                {
                    // Each entry that fails the check is logged and also added to the error report
                    // with the module name in front.
                    bool exists = ShellModuleRegistration.ShellModuleRegistrar.xXFJVDQ5lve(dllFile);
                    if (!exists)
                    {
                        LoggingApp.Logger.LogSafely(Localization.Messages.Q6ZWDgSF1v(5350) + dllFile);
                        ReportingApp.Reporter.AddError(dllFile + Localization.Messages.Q6ZWDgSF1v(5376));
                    }

                    // changed ends up true if at least one entry passed, so with two entries where
                    // only the second passes, the shell is still refreshed once.
                    changed |= exists;
                }

                if (changed)
                {
                    ShellRefreshCalls.ShellRefresher.RefreshShell();
                }
            }

            return true;
        }

        /// <summary>
        /// Dispatches one install or uninstall name (option true or false) to the branch
        /// CommandMatcher selects, using memberFilter as the list of sub-items where that branch
        /// reads one. Status lines are collected in resultBuilder and logged in one call at the
        /// end. It returns bSetting, the success flag from the branch that ran; the repair and
        /// registry branches never set it, so they return false.
        /// </summary>
        private static bool ApplyInstallOption(bool option, string memberName, IEnumerable<string> memberFilter)
        {
            bool bSetting = false;
            var resultBuilder = new StringBuilder();

            if (ContextMenuHandler.CommandMatcher.IsInstallCommand(memberName))
            {
                bSetting = Bootstrap.Installer.ApplyAll(option);

                // When installing, each catalog module is registered only if its file is present;
                // when uninstalling, bLayoutOption stays false, so every module is unregistered.
                foreach (var value in ShippedShellModules.ShellModuleCatalog.GetInstance().GetCatalog().GetModules())
                {
                    var bLayoutOption = option;
                    if (bLayoutOption)
                    {
                        bLayoutOption &= value.IsFilePresent();
                    }

                    ShellModuleRegistration.ShellModuleRegistrar.SetComRegistration(value.bqdWPV1udxt(), bLayoutOption, bLayoutOption);
                }

                if (bSetting)
                {
                    LoggingApp.Logger.LogSafely((option ? Localization.Messages.Q6ZWDgSF1v(5420) : Localization.Messages.Q6ZWDgSF1v(5408)) + Localization.Messages.Q6ZWDgSF1v(5432));

                    // Explorer is restarted only when ApplyAll reported success; the service is
                    // toggled to match option either way.
                    ExplorerRestart.ExplorerRestarter.RestartExplorer();
                }

                ToggleService(option);
            }
            else if (ContextMenuHandler.CommandMatcher.IsMenuCommand(memberName))
            {
                // An empty or null filter, or one containing the special "all" message, applies
                // the baseline as a whole instead of handling items one by one.
                if (SequenceChecks.EmptySequenceCheck.IsNullOrEmpty<string>(memberFilter) || memberFilter.Contains(Localization.Messages.Q6ZWDgSF1v(5460)))
                {
                    bSetting = Bootstrap.Installer.ApplyBaseline(option);
                    resultBuilder.AppendLine(Localization.Messages.Q6ZWDgSF1v(5468) + (option ? Localization.Messages.Q6ZWDgSF1v(5216) : Localization.Messages.Q6ZWDgSF1v(5482)) + (bSetting ? Localization.Messages.Q6ZWDgSF1v(5498) : Localization.Messages.Q6ZWDgSF1v(5490)));
                }
                else
                {
                    var memberText = string.Join(Localization.Messages.Q6ZWDgSF1v(5294), memberFilter);
                    foreach (var text in memberFilter)
                    {
                        // Each entry must parse as an integer from 1 to 3 before it is cast to
                        // ItemType. For example, "2" calls SetProfile with ItemType 2, while "abc"
                        // and "7" only add error lines.
                        bool success = int.TryParse(text, out var number);
                        if (!success)
                        {
                            resultBuilder.AppendLine(memberText + Localization.Messages.Q6ZWDgSF1v(5506) + text + Localization.Messages.Q6ZWDgSF1v(5518));
                        }
                        else if (number < 1 || number > 3)
                        {
                            resultBuilder.AppendLine(memberText + Localization.Messages.Q6ZWDgSF1v(5506) + text + Localization.Messages.Q6ZWDgSF1v(5542));
                        }
                        else
                        {
                            success = Bootstrap.Installer.SetProfile((StyleTargetKinds.ItemType)number, option);
                            // bSetting is OR-ed, so it is true once any profile call has
                            // succeeded.
                            bSetting |= success;
                            resultBuilder.AppendLine(string.Format(Localization.Messages.Q6ZWDgSF1v(5570), number) + (option ? Localization.Messages.Q6ZWDgSF1v(5216) : Localization.Messages.Q6ZWDgSF1v(5482)) + (bSetting ? Localization.Messages.Q6ZWDgSF1v(5498) : Localization.Messages.Q6ZWDgSF1v(5490)));
                        }
                    }
                }
            }
            else if (ContextMenuHandler.CommandMatcher.IsOverlayCommand(memberName))
            {
                bSetting = Bootstrap.Installer.ApplySecondary(option);
                resultBuilder.AppendLine(Localization.Messages.Q6ZWDgSF1v(5590) + (option ? Localization.Messages.Q6ZWDgSF1v(5216) : Localization.Messages.Q6ZWDgSF1v(5482)) + (bSetting ? Localization.Messages.Q6ZWDgSF1v(5498) : Localization.Messages.Q6ZWDgSF1v(5490)));
            }
            else if (ContextMenuHandler.CommandMatcher.IsStyleCommand(memberName))
            {
                bSetting = Bootstrap.Installer.ApplyPrimary(option);
                resultBuilder.AppendLine(Localization.Messages.Q6ZWDgSF1v(5604) + (option ? Localization.Messages.Q6ZWDgSF1v(5216) : Localization.Messages.Q6ZWDgSF1v(5482)) + (bSetting ? Localization.Messages.Q6ZWDgSF1v(5498) : Localization.Messages.Q6ZWDgSF1v(5490)));
            }
            else if (ContextMenuHandler.CommandMatcher.IsFileCommand(memberName))
            {
                // Same whole-or-per-item choice as the menu branch, but here numbers from 1 to 15
                // are accepted and cast to ScopeKind for SetScope.
                if (SequenceChecks.EmptySequenceCheck.IsNullOrEmpty<string>(memberFilter) || memberFilter.Contains(Localization.Messages.Q6ZWDgSF1v(5460)))
                {
                    bSetting = Bootstrap.Installer.ApplyCore(option);
                    resultBuilder.AppendLine(Localization.Messages.Q6ZWDgSF1v(5618) + (option ? Localization.Messages.Q6ZWDgSF1v(5216) : Localization.Messages.Q6ZWDgSF1v(5482)) + (bSetting ? Localization.Messages.Q6ZWDgSF1v(5498) : Localization.Messages.Q6ZWDgSF1v(5490)));
                }
                else
                {
                    var memberText = string.Join(Localization.Messages.Q6ZWDgSF1v(5294), memberFilter);
                    foreach (var text in memberFilter)
                    {
                        bool success = int.TryParse(text, out var number);
                        if (!success)
                        {
                            resultBuilder.AppendLine(memberText + Localization.Messages.Q6ZWDgSF1v(5506) + text + Localization.Messages.Q6ZWDgSF1v(5518));
                        }
                        else if (number < 1 || number > 15)
                        {
                            resultBuilder.AppendLine(memberText + Localization.Messages.Q6ZWDgSF1v(5506) + text + Localization.Messages.Q6ZWDgSF1v(5632));
                        }
                        else
                        {
                            success = Bootstrap.Installer.SetScope((OverlayScopes.ScopeKind)number, option);
                            bSetting |= success;
                            resultBuilder.AppendLine(string.Format(Localization.Messages.Q6ZWDgSF1v(5662), number) + (option ? Localization.Messages.Q6ZWDgSF1v(5216) : Localization.Messages.Q6ZWDgSF1v(5482)) + (bSetting ? Localization.Messages.Q6ZWDgSF1v(5498) : Localization.Messages.Q6ZWDgSF1v(5490)));
                        }
                    }
                }

                // Explorer is restarted only when the core apply, or at least one scope call,
                // succeeded.
                if (bSetting)
                {
                    LoggingApp.Logger.LogSafely(option ? Localization.Messages.Q6ZWDgSF1v(5216) : Localization.Messages.Q6ZWDgSF1v(5682));

                    ExplorerRestart.ExplorerRestarter.RestartExplorer();
                }
            }
            else if (ContextMenuHandler.CommandMatcher.IsRepairCommand(memberName))
            {
                // Only entries starting with the prefix message are kept; every other entry is
                // reported as an error. This branch enumerates memberFilter directly, so it needs
                // a non-null filter.
                var removeText = memberFilter.Where(item => item.StartsWith(Localization.Messages.Q6ZWDgSF1v(8104))).ToArray();
                var cannotRemove = memberFilter.Except(removeText);
                if (cannotRemove.Count() > 0)
                {
                    ReportingApp.Reporter.AddError(Localization.Messages.Q6ZWDgSF1v(5714) + string.Join(Localization.Messages.Q6ZWDgSF1v(5294), cannotRemove));
                }

                // The grouping result supplies four lists: ignored files, missing paths (both
                // reported as errors), file paths and directory paths.
                var foundText = FileGroupingApp.FileGrouper.GroupByExtension(removeText);
                var leftText = foundText.GetIgnoredFiles();
                if (leftText.Count > 0)
                {
                    ReportingApp.Reporter.AddError(Localization.Messages.Q6ZWDgSF1v(5736) + string.Join(Localization.Messages.Q6ZWDgSF1v(5294), leftText));
                }

                var noneText = foundText.GetMissingPaths();
                if (noneText.Count > 0)
                {
                    ReportingApp.Reporter.AddError(Localization.Messages.Q6ZWDgSF1v(5758) + string.Join(Localization.Messages.Q6ZWDgSF1v(5294), noneText));
                }

                // Installing passes the grouped file paths to AddExtensionsOfFiles. Uninstalling
                // passes the directory paths to AddOrRemoveExtensions with option, which is false
                // here.
                if (option)
                {
                    var foundData = foundText.GetFilePaths();
                    if (foundData.Count > 0)
                    {
                        LoggingApp.Logger.AppendToLogFile(Localization.Messages.Q6ZWDgSF1v(5800) + string.Join("", foundData));
                        IconFileTypes.PathTypeChecker.AddExtensionsOfFiles(foundData);
                    }
                }
                else
                {
                    var foundData = foundText.GetDirectoryPaths();
                    if (foundData.Count > 0)
                    {
                        LoggingApp.Logger.AppendToLogFile(Localization.Messages.Q6ZWDgSF1v(5814) + string.Join("", foundData));
                        IconFileTypes.PathTypeChecker.AddOrRemoveExtensions(option, foundData.ToArray());
                    }
                }
            }
            else if (ContextMenuHandler.CommandMatcher.IsRegistryCommand(memberName))
            {
                // Registers or unregisters each filter entry as a COM module and appends one
                // success or failure line per entry.
                foreach (var text in memberFilter)
                {
                    bool success = ShellModuleRegistration.ShellModuleRegistrar.SetComRegistration(text, option, true);
                    resultBuilder.AppendLine((option ? Localization.Messages.Q6ZWDgSF1v(5216) : Localization.Messages.Q6ZWDgSF1v(5828)) + text + Localization.Messages.Q6ZWDgSF1v(5848) + (success ? Localization.Messages.Q6ZWDgSF1v(5498) : Localization.Messages.Q6ZWDgSF1v(5490)));
                }
            }
            else
            {
                // A name no matcher accepts adds only a log line naming it, and the method returns
                // false.
                resultBuilder.AppendLine((option ? Localization.Messages.Q6ZWDgSF1v(5216) : Localization.Messages.Q6ZWDgSF1v(5854)) + memberName + Localization.Messages.Q6ZWDgSF1v(5870));
            }

            if (resultBuilder.Length > 0)
            {
                LoggingApp.Logger.LogSafely(resultBuilder.ToString());
            }

            return bSetting;
        }

        /// <summary>
        /// Processes every Install name before any UnInstall name, passing the same Data list as
        /// the filter each time. The ?. operator makes a null list count as empty, per-name results
        /// are ignored, and the method always returns true.
        /// </summary>
        internal static bool ProcessInstallList(CyneBex.Cmd.CyneBexOption options)
        {
            if (options.Install?.Count() > 0)
            {
                foreach (var registry in options.Install)
                {
                    ApplyInstallOption(true, registry, options.Data);
                }
            }

            if (options.UnInstall?.Count() > 0)
            {
                foreach (var registry in options.UnInstall)
                {
                    ApplyInstallOption(false, registry, options.Data);
                }
            }

            return true;
        }

        /// <summary>
        /// Applies up to three independent styling actions to the same Paths list: default icons, a
        /// named style, and an overlay scope. bSetting holds only the result of the last action
        /// that ran.
        /// </summary>
        internal static bool ProcessPaths(CyneBex.Cmd.CyneBexOption options)
        {
            var bSetting = false;
            // With no paths, an error is reported and nothing else runs.
            if (SequenceChecks.EmptySequenceCheck.IsNullOrEmpty<string>(options.Paths))
            {
                ReportingApp.Reporter.AddError(Localization.Messages.Q6ZWDgSF1v(5884));
                return false;
            }

            string argumentStr = string.Join(Localization.Messages.Q6ZWDgSF1v(5294), options.Paths) + Localization.Messages.Q6ZWDgSF1v(5904);

            if (options.Default)
            {
                LoggingApp.Logger.AppendToLogFile(Localization.Messages.Q6ZWDgSF1v(5912) + argumentStr);
                bSetting = FolderIconStyling.FolderIconManager.ApplyIconsToGroups(options.Paths);
            }

            if (!string.IsNullOrEmpty(options.Style))
            {
                LoggingApp.Logger.AppendToLogFile(Localization.Messages.Q6ZWDgSF1v(5926) + options.Style + Localization.Messages.Q6ZWDgSF1v(5940) + argumentStr);
                bSetting = FolderIconStyling.FolderIconManager.ApplyStyleToFolders(options.Paths, options.Style, options.StyleName);
            }

            // A negative Overlay means no overlay action. Values from 0 to 15 are cast to
            // ScopeKind, and anything above 15 is reported as an error and returns false, after
            // any default or style action has already been applied.
            if (options.Overlay >= 0)
            {
                // Because + binds tighter than ?:, Overlay 0 logs only the first message, while
                // Overlay 3 logs the second message, the joined paths, the separator and "3".
                LoggingApp.Logger.AppendToLogFile(options.Overlay == 0 ? Localization.Messages.Q6ZWDgSF1v(5964) : Localization.Messages.Q6ZWDgSF1v(5950) + argumentStr + Localization.Messages.Q6ZWDgSF1v(5940) + options.Overlay.ToString());
                if (options.Overlay > 15)
                {
                    ReportingApp.Reporter.AddError(Localization.Messages.Q6ZWDgSF1v(5978));
                    return false;
                }

                bSetting = FolderIconStyling.FolderIconManager.ProcessPathList(options.Paths, (OverlayScopes.ScopeKind)options.Overlay, options.StyleName);
            }

            return bSetting;
        }

        /// <summary>
        /// Deletes the child key named by DeleteOverlay, along with everything under it, from the
        /// subkey at path in the native local machine view. The key is opened with enumerate and
        /// delete rights, which DeleteSubKeyTree needs.
        /// </summary>
        private static bool DeleteOverlayEntry(CyneBex.Cmd.CyneBexOption options)
        {
            string deleteName = options.DeleteOverlay;
            using (RegistryKey existingCommands = RegistryBitnessViews.RegistryHiveOpener.OpenNativeBaseKey(RegistryScopes.RegistryScope.LocalMachine))
            using (RegistryKey command = existingCommands.OpenSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree, System.Security.AccessControl.RegistryRights.EnumerateSubKeys | System.Security.AccessControl.RegistryRights.Delete))
            {
                command.DeleteSubKeyTree(deleteName);
            }

            return true;
        }

        /// <summary>
        /// Each matcher lowercases the incoming name and compares it for equality with one message,
        /// so the message is used exactly as returned. A null name yields null, which never equals
        /// a non-null message.
        /// </summary>
        private class CommandMatcher
        {
            internal static bool IsInstallCommand(string itxt)
            {
                return itxt?.ToLower() == Localization.Messages.Q6ZWDgSF1v(5184);
            }

            internal static bool IsMenuCommand(string vtxt)
            {
                return vtxt?.ToLower() == Localization.Messages.Q6ZWDgSF1v(8000);
            }

            internal static bool IsFileCommand(string ctxt)
            {
                return ctxt?.ToLower() == Localization.Messages.Q6ZWDgSF1v(8012);
            }

            internal static bool IsRepairCommand(string dtxt)
            {
                return dtxt?.ToLower() == Localization.Messages.Q6ZWDgSF1v(8030);
            }

            internal static bool IsStyleCommand(string ptxt)
            {
                return ptxt?.ToLower() == Localization.Messages.Q6ZWDgSF1v(8042);
            }

            internal static bool IsOverlayCommand(string rtxt)
            {
                return rtxt?.ToLower() == Localization.Messages.Q6ZWDgSF1v(8062);
            }

            internal static bool IsRegistryCommand(string htxt)
            {
                return htxt?.ToLower() == Localization.Messages.Q6ZWDgSF1v(8086);
            }
        }
    }
}
