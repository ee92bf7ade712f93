extern alias ShellAsm;
using System;
using App.Shell.Kinds;
using AssociationSupport;
using ShellExtensionCore;
using ComRegistration;
using DirectoryMenu;
using DriveMenu;
using FileMenu;
using Interop.RegistryProviders;
using Microsoft.Win32;
using RegistryTree;
using ServiceRegistry;
using ShellHandlers2;
using ShortcutMenu;
using Xunit;

namespace Tests.Shell
{
    public class RegistrationTests
    {
        [Theory]
        [InlineData(typeof(DirectoryShellHandler), @"Directory\ShellEx\ContextMenuHandlers\.CyneBexDirectoryShell")]
        [InlineData(typeof(DriveShellHandler), @"Drive\ShellEx\ContextMenuHandlers\.CyneBexDriveShell")]
        [InlineData(typeof(FileShellHandler), @"*\ShellEx\ContextMenuHandlers\.CyneBexFileShell")]
        [InlineData(typeof(ShortcutShellHandler), @".lnk\ShellEx\ContextMenuHandlers\.CyneBexFileShell")]
        public void HandlerKeysAreWrittenAndRemovedAgain(Type handler, string path)
        {
            var tree = new RegistryTreeDumper();
            ServiceLocator.Register<IRegistryAccessor>(() => tree);
            try
            {
                ReadOnlyContextMenuExtension.Register(handler);

                var root = tree.OpenBaseKey(RegistryHive.ClassesRoot, ShellAsm::Bootstrap.Bootstrapper.ProcessorArchitecture == RegistrationCategory.Bitness64 ? RegistryView.Registry64 : RegistryView.Registry32);
                using (var key = root.OpenSubKey(path))
                {
                    Assert.NotNull(key);
                    Assert.Equal(handler.GUID.ToString("B"), key.GetValue(null));
                }

                ReadOnlyContextMenuExtension.Unregister(handler);

                Assert.Null(root.OpenSubKey(path));
                Assert.Empty(root.OpenSubKey(path.Substring(0, path.LastIndexOf('\\'))).GetSubKeyNames());
            }
            finally
            {
                ServiceLocator.RegisterDefaults();
            }
        }

        [Fact]
        public void UnsupportedAssociationKindIsRefused()
        {
            var associations = new[] { new AssociationAttribute(ShellItemKind.None, new string[] { }) };
            Assert.Throws<InvalidOperationException>(() => ComRegistrar.RegisterCategoryImplementations(Guid.NewGuid(), CategoryKind.ContextMenu, "X", associations, RegistrationCategory.Bitness64));
        }
    }
}
