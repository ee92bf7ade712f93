extern alias ShellAsm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Interop.Advise;
using OverlayScopes;
using CyneBex.Common.Models;
using Interop.RegistryProviders;
using Microsoft.Win32;
using OverlayIconLibrary;
using Overlays.Core;
using Overlays.Handlers;
using RegistryTree;
using ServiceRegistry;
using Xunit;
using CommonUtils = CyneBex.Common.CommonUtils;

namespace Tests.Shell
{
    public class OverlayHandlerTests
    {
        [Fact]
        public void APathIsAMemberOfTheHandlerOfItsOverlayNumberOnly()
        {
            string marked = Path.Combine(Path.GetTempPath(), "overlay-" + Guid.NewGuid().ToString("N"));
            CommonUtils.CustomizeIconForPaths(new List<StyleModel> { CommonUtils.BuildWithModeAndValue(marked, (ScopeKind)3) });
            try
            {
                var handlers = typeof(OverlayHandlerBase).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(OverlayHandlerBase))).Select(t => (IDataAdviseHost)Activator.CreateInstance(t)).ToList();
                Assert.Equal(15, handlers.Count);
                Assert.Equal(new[] { 3 }, handlers.Where(h => h.Register(marked, ParseOptions.None) == 0).Select(h => (int)((OverlayHandlerBase)h).ReadIconState()));
                Assert.DoesNotContain(handlers, h => h.Register(marked + "-none", ParseOptions.None) == 0);
            }
            finally
            {
                CommonUtils.ResetIconForPaths(new List<string> { marked });
            }
        }

        // HandlerRegistry.SetOverlayRegistered itself cannot run under Mono: its static constructor (MEF over
        // Shell.dll) aborts the runtime on a struct field it cannot marshal, and RegisterClass reads the real
        // HKLM AppID key. Its COM-type step runs the register function, tested here against the virtual registry.
        [Fact]
        public void TheRegisterFunctionWritesTheOverlayKeyOfHandler3AndRemovesIt()
        {
            var tree = new RegistryTreeDumper();
            ServiceLocator.Register<IRegistryAccessor>(() => tree);
            try
            {
                OverlayHandlerBase.Register(typeof(OverlayHandler3));

                var root = tree.OpenBaseKey(RegistryHive.LocalMachine, ShellAsm::Bootstrap.Bootstrapper.ProcessorArchitecture == RegistrationCategory.Bitness64 ? RegistryView.Registry64 : RegistryView.Registry32);
                string path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\ShellIconOverlayIdentifiers\OverlayHandler3";
                using (var key = root.OpenSubKey(path))
                {
                    Assert.Equal(typeof(OverlayHandler3).GUID.ToString("B"), key.GetValue(null));
                }

                OverlayHandlerBase.Unregister(typeof(OverlayHandler3));

                Assert.Null(root.OpenSubKey(path));
            }
            finally
            {
                ServiceLocator.RegisterDefaults();
            }
        }
    }
}
