/*
 * Sends menu and registry commands to a separate helper program, Colors.exe, and waits for its
 * reply. Each public method fills a RegistryCommandBuilder and hands it to RunElevatedAsync. That
 * method stamps a fresh request id, serializes and encodes the command, then either publishes it
 * on the "Admin" channel (packaged) or launches the helper with it as the argument. The static
 * constructor subscribes to replies, keeps only the one whose id matches the current request,
 * stores it and signals a shared manual-reset handle that RunElevatedAsync waits on with a
 * timeout. The id, reply and handle are static and shared, so only the latest request id is
 * matched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Authorization;
using Diagnostics2;
using Dialogs2;
using ResourceStrings;
using MessageBusFacade;

namespace ShellIntegration
{
    /// <summary>
    /// 右键菜单管理器
    /// 负责通过提权模块管理右键菜单注册
    /// </summary>
    internal class ContextMenuRegistrar
    {
        /// <summary>
        /// Id of the latest request; each RunElevatedAsync and ScheduleRegistration call overwrites
        /// it, and the subscriber compares incoming replies against it.
        /// </summary>
        private static string _requestId;
        /// <summary>
        /// Written by the subscriber and read by RunElevatedAsync after its wait; null when no
        /// matching, parseable reply has arrived.
        /// </summary>
        private static ServerResponse _response;
        /// <summary>
        /// Manual-reset, so it stays signalled until RunElevatedAsync calls Reset before sending
        /// the next request.
        /// </summary>
        private static EventWaitHandle _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// Runs once before the class is first used, so the reply subscription exists before any
        /// request is sent.
        /// </summary>
        static ContextMenuRegistrar()
        {
            // 订阅提权模块返回的结果
            ConfigStore.Subscribe(StringTable.GetString(24810), (msg) => {
                try 
                { 
                    // 过滤自身发送的请求 (通过 RequestId)
                    _response = JsonHelper.Deserialize<ServerResponse>(msg);
                    // A reply for another id clears _response and leaves the handle unsignalled,
                    // so the waiter keeps waiting until its timeout or a matching reply.
                    if (_response.GetRequestId() != _requestId)
                    {
                        _response = null;
                        return;
                    }
                    
                    _waitHandle.Set();
                } 
                catch (Exception) 
                { 
                    // Any failure while deserializing or reading the id leaves _response null and
                    // does not signal the handle.
                    _response = null; 
                }
            }, false);
        }

        /// <summary>
        /// 延迟启动提权模块进行注册
        /// </summary>
        public static Task ScheduleRegistration()
        {
            // Runs on the thread pool after a 100 ms delay; the returned task ends once the
            // command is published or the helper is launched, without waiting for any reply.
            return Task.Run(async () => 
            {
                await Task.Delay(100);
                var cmdArgs = new RegistryCommandBuilder();
                cmdArgs.SetCmdType(StringTable.GetString(41814));
                cmdArgs.SetCmdLine(StringTable.GetString(32200));
                // Replaces the shared request id, so from then on the subscriber accepts only
                // replies carrying this id.
                _requestId = Guid.NewGuid().ToString();
                cmdArgs.SetRequestId(_requestId);
                var cmdLine = JsonHelper.Serialize(cmdArgs);
                cmdLine = ArgumentEncoder.Encode(cmdLine);
                if (PromptService.IsPackaged())
                {
                    ConfigStore.Publish("Admin", cmdLine);
                }
                else
                {
                    // Unlike RunElevatedAsync, this path does not check that the helper file
                    // exists and always launches with the admin flag set.
                    var exePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Colors.exe");
                    ElevatedLauncher.Launch(exePath, cmdLine, true);
                }
            });
        }

        /// <summary>
        /// 安装或卸载文件类型菜单
        /// </summary>
        public static async Task<bool> RegisterFileTypesAsync(bool install, List<string> fileExtensions)
        {
            // 将文件扩展名列表转换为字典格式
            var fileExtensionsDict = new Dictionary<bool, List<string>>
            {
                { install, fileExtensions }
            };
            // The dictionary key is the install flag: true puts the extensions in the builtin
            // enable list and false in the disable list, as CreateArgsFromBuiltin reads it.
            return await ApplyBuiltinDataAsync(fileExtensionsDict);
        }

        /// <summary>
        /// 应用内置菜单数据
        /// </summary>
        public static async Task<bool> ApplyBuiltinDataAsync(Dictionary<bool, List<string>> builtinData)
        {
            // Null or empty data makes CreateArgsFromBuiltin return null, and RunElevatedAsync
            // then returns false after its helper-file check.
            return await RunElevatedAsync(CreateArgsFromBuiltin(builtinData), true);
        }

        /// <summary>
        /// 设置菜单状态
        /// </summary>
        public static async Task<bool> ApplyMenuOptionsAsync(
            bool? rightMenu,
            bool? myComputer,
            bool? leftNavigation,
            bool? autoRun,
            Dictionary<bool, List<string>> builtinData = null)
        {
            // Each nullable flag means leave unchanged when null. For example, rightMenu true,
            // myComputer false and the rest null give enable ["RightMenu"], disable ["MyComputer"]
            // and changed true.
            var args = new RegistryCommandBuilder();
            bool changed = false;
            var enabledItems = new List<string>();
            var disabledItems = new List<string>();

            if (rightMenu.HasValue)
            {
                var item = "RightMenu";
                if (rightMenu.Value) enabledItems.Add(item);
                else disabledItems.Add(item);
            }

            if (myComputer.HasValue)
            {
                var item = "MyComputer";
                if (myComputer.Value) enabledItems.Add(item);
                else disabledItems.Add(item);
            }

            if (leftNavigation.HasValue)
            {
                var item = "LeftNavigation";
                if (leftNavigation.Value) enabledItems.Add(item);
                else disabledItems.Add(item);
            }

            if (enabledItems.Count > 0)
            {
                args.SetEnableItems(enabledItems);
                changed = true;
            }
            if (disabledItems.Count > 0)
            {
                args.SetDisableItems(disabledItems);
                changed = true;
            }
            if (autoRun.HasValue)
            {
                // The helper receives 1 for on and -1 for off; a null autoRun sends no value.
                args.SetAutoRunState(autoRun.Value ? 1 : -1);
                changed = true;
            }

            if (builtinData != null)
            {
                var builtinArgs = CreateArgsFromBuiltin(builtinData);
                if (builtinArgs != null)
                {
                    args.SetBuiltinEnableItems(builtinArgs.GetBuiltinEnableItems());
                    args.SetBuiltinDisableItems(builtinArgs.GetBuiltinDisableItems());
                }
                // Builtin data counts as a change only when at least one builtin list ends up
                // non-empty; a dictionary holding only empty lists adds nothing.
                changed |= (args.GetBuiltinEnableItems()?.Count() ?? 0) > 0
                    || (args.GetBuiltinDisableItems()?.Count() ?? 0) > 0;
            }

            // With nothing to change, no helper call is made and the result is success.
            if (!changed)
                return true;

            // The Explorer restart below runs whether or not the helper reported success.
            bool success = await RunElevatedAsync(args, true);
            
            // 修改“此电脑”或左侧导航时重启资源管理器
            if (myComputer.HasValue || leftNavigation.HasValue)
                AppRestarter.RestartExplorer();

            return success;
        }

        /// <summary>
        /// 安装或卸载全部菜单
        /// </summary>
        public static async Task<bool> SetContextMenuAsync(bool install, bool restartExplorer = true)
        {
            var args = new RegistryCommandBuilder();
            var items = new List<string> { "AllMenu" };
            if (install) args.SetEnableItems(items);
            else args.SetDisableItems(items);
            // Sends 1 to ask for an Explorer restart and 0 to skip it.
            args.SetRestartExplorerState(restartExplorer ? 1 : 0);
            return await RunElevatedAsync(args, true);
        }

        /// <summary>
        /// 设置覆盖图标
        /// </summary>
        public static async Task<bool> SetOverlayIconAsync(bool install, IconType2 overlayIconType)
        {
            var args = new RegistryCommandBuilder();
            var items = new List<string> { "OverlayIcon" };
            if (install) args.SetEnableItems(items);
            else args.SetDisableItems(items);
            // The icon type travels as its integer value in the extension list; an enum value of 2
            // becomes "2".
            args.SetExtensionList(new List<string> { ((int)overlayIconType).ToString() });
            // Sent without the admin flag, so the reply wait is 2500 ms.
            return await RunElevatedAsync(args, false);
        }

        /// <summary>
        /// 安装 BEATS 菜单
        /// </summary>
        public static async Task<bool> RegisterFileAsync(string filePath)
        {
            var args = new RegistryCommandBuilder();
            args.SetCmdType("Beats");
            args.SetCmdLine(filePath);
            return await RunElevatedAsync(args, true);
        }

        /// <summary>
        /// 安装 APP 菜单
        /// </summary>
        public static async Task<bool> RegisterCommandAsync(string cmdType, string cmdLine)
        {
            var args = new RegistryCommandBuilder();
            args.SetCmdType(cmdType);
            args.SetCmdLine(cmdLine);
            return await RunElevatedAsync(args, true);
        }

        public static async Task<bool> AddPathsAsync(IEnumerable<string> paths)
        {
            // The command comes ready-built from PromptService.BuildSendToArgs.
            return await RunElevatedAsync(PromptService.BuildSendToArgs(paths), false);
        }

        public static async Task<bool> RegisterPathsAsync(IEnumerable<string> paths)
        {
            // Builds an overlay command with IconType2.None and no style name.
            return await RunElevatedAsync(PromptService.BuildOverlayArgs(paths, IconType2.None, null), false);
        }

        public static async Task<bool> RemovePathsAsync(IEnumerable<string> paths)
        {
            var args = new RegistryCommandBuilder();
            args.SetRemovePaths(paths);
            return await RunElevatedAsync(args, false);
        }

        /// <summary>
        /// 安装 新建文件 菜单
        /// </summary>
        public static async Task<bool> RegisterNameAsync(string name)
        {
            var args = new RegistryCommandBuilder();
            args.SetNewFileHash(name);
            return await RunElevatedAsync(args, true);
        }

        #region IPC Request

        /// <summary>
        /// A non-empty message from PrerequisiteChecker is shown and the command is not sent;
        /// otherwise it goes out without the admin flag.
        /// </summary>
        private static async Task<bool> ExecuteAsync(RegistryCommandBuilder arg)
        {
            string errorMessage = PrerequisiteChecker.Validate();
            if (!string.IsNullOrEmpty(errorMessage))
            {
                MessageBoxHelper.ShowError(errorMessage);
                return false;
            }

            return await RunElevatedAsync(arg, false);
        }

        internal static async Task<bool> ApplyStyleAsync(
            IEnumerable<string> paths,
            string style,
            string styleName = null)
        {
            // Returns false without contacting the helper when RequireLogin returns false.
            if (!LicenseChecker.RequireLogin(true, true)) return false;

            return await ExecuteAsync(PromptService.BuildStyleArgs(paths, style, styleName));
        }

        internal static async Task<bool> ApplyTypedStyleAsync(
            List<string> paths,
            IconType2 type,
            string styleName = null)
        {
            if (!LicenseChecker.RequireLogin(true, true)) return false;

            return await ExecuteAsync(PromptService.BuildOverlayArgs(paths, type, styleName));
        }

        /// <summary>
        /// Same as ApplyTypedStyleAsync with a required style name.
        /// </summary>
        internal static Task<bool> ApplyIcon(List<string> paths, IconType2 type, string styleName) => ApplyTypedStyleAsync(paths, type, styleName);

        /// <summary>
        /// This and the next two methods all forward to SetContextMenuAsync with the same
        /// arguments.
        /// </summary>
        public static Task<bool> SettingsToolOneSett(bool install, bool restartExplorer) => SetContextMenuAsync(install, restartExplorer);

        public static Task<bool> ApplyContextMenuAsync(bool install, bool restartExplorer) => SetContextMenuAsync(install, restartExplorer);

        public static Task<bool> Register(bool install, bool restartExplorer) => SetContextMenuAsync(install, restartExplorer);

        /// <summary>
        /// 功能：将请求发送给 Elevated Module 执行
        /// </summary>
        private static async Task<bool> RunElevatedAsync(RegistryCommandBuilder arg, bool admin = false)
        {
            // The helper file must exist even in the packaged case, because this check runs before
            // choosing between publishing and launching.
            var exePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Colors.exe");
            if (!File.Exists(exePath))
            {
                MessageBoxHelper.ShowError(StringTable.GetString(42204));
                return false;
            }

            // Null commands, such as those from CreateArgsFromBuiltin on empty data, fail here
            // without being sent.
            if (arg == null)
                return false;

            // Clearing the old reply and taking a new id before sending means a late reply to an
            // earlier request is rejected.
            _response = null;
            _requestId = Guid.NewGuid().ToString();
            arg.SetRequestId(_requestId);

            // 序列化请求
            var cmdLine = JsonHelper.Serialize(arg);
            ErrorReporter.Log(StringTable.GetString(42268) + cmdLine);
            // 编码以避免特殊字符问题
            cmdLine = ArgumentEncoder.Encode(cmdLine);

            try
            {
                // Reset before sending so a signal left over from a previous request cannot end
                // this wait at once.
                _waitHandle.Reset();

                var success = await Task.Run(() =>
                {
                    if (PromptService.IsPackaged())
                    {
                        ConfigStore.Publish("Admin", cmdLine);
                    }
                    else
                    {
                        ElevatedLauncher.Launch(exePath, cmdLine, admin);
                    }
                    // Admin requests wait 5000 ms and others 2500 ms; WaitOne returns false on
                    // timeout.
                    int timeout = admin ? 5000 : 2500;
                    return _waitHandle.WaitOne(timeout);
                });
                // A timeout is only logged; the result is decided by whether _response was set.
                if (!success)
                {
                    ErrorReporter.Log("Receive Result Timeout: " + arg.Describe());
                }
                if (_response == null)
                {
                    ErrorReporter.Log("Receive _response null = true");
                    return false;
                }

                // Each Unregistered item starts ScheduleRegistration without awaiting it, which
                // also replaces the shared request id.
                if (_response.GetCheckResults() != null)
                {
                    foreach (var item in _response.GetCheckResults())
                    {
                        if (item.GetKind() == ItemKind.Unregistered)
                        {
                            ScheduleRegistration();
                        }
                    }
                }

                // 检查校验结果
                bool isSuccess = _response?.IsSuccess() ?? false;
                if (!isSuccess)
                {
                    // Only the first Error item's message is shown; a failure with no such message
                    // returns false silently.
                    var failureResult = _response.GetCheckResults()?.FirstOrDefault(x => x.GetKind() == ItemKind.Error);
                    var errorMessage = failureResult?.GetMessage();
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        MessageBoxHelper.ShowError(errorMessage);
                    }
                }

                return isSuccess;
            }
            catch (Exception ex)
            {
                // Any exception from sending or waiting is reported and ends in false.
                ErrorReporter.Report(ex, null);
                return false;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Key true fills the builtin enable list and key false the disable list, and empty lists
        /// are skipped. For example, {true: [".txt"], false: []} sets only the enable list, and a
        /// dictionary of two empty lists returns a builder with neither list set.
        /// </summary>
        private static RegistryCommandBuilder CreateArgsFromBuiltin(Dictionary<bool, List<string>> builtinData = null)
        {
            if (builtinData == null || builtinData.Count == 0)
                return null;

            var args = new RegistryCommandBuilder();
            if (builtinData.ContainsKey(true))
            {
                var enabled = builtinData[true];
                if (enabled.Count > 0)
                    args.SetBuiltinEnableItems(enabled);
            }
            if (builtinData.ContainsKey(false))
            {
                var disabled = builtinData[false];
                if (disabled.Count > 0)
                    args.SetBuiltinDisableItems(disabled);
            }
            return args;
        }

        #endregion
    }
}
