using System;
using App.Shell.Kinds;
using AssociationSupport;
using ComRegistration;
using Interop.RegistryProviders;
using Microsoft.Win32;
using RegistryTree;
using ServiceRegistry;
using ShellHandlers2;
using Xunit;

namespace Tests.Shell
{
    public class RegistrationTests
    {
        [Fact]
        public void ContextMenuHandlerKeysAreWrittenAndRemovedAgain()
        {
            var tree = new RegistryTreeDumper();
            ServiceLocator.Register<IRegistryAccessor>(() => tree);
            try
            {
                var clsid = new Guid("81867176-2021-1111-0101-3db410ea1999");
                var associations = new[] { new AssociationAttribute(ShellItemKind.Directory, new string[] { }) };

                ComRegistrar.RegisterCategoryImplementations(clsid, CategoryKind.ContextMenu, "DirectoryShellHandler", associations, RegistrationCategory.Bitness64);

                var root = tree.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry64);
                using (var key = root.OpenSubKey(@"Directory\ShellEx\ContextMenuHandlers\DirectoryShellHandler"))
                {
                    Assert.NotNull(key);
                    Assert.Equal("{" + clsid.ToString().ToUpperInvariant() + "}", ((string)key.GetValue(null)).ToUpperInvariant());
                }
                Assert.Null(tree.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32).OpenSubKey("Directory"));

                ComRegistrar.UnregisterCategoryImplementations(clsid, CategoryKind.ContextMenu, "DirectoryShellHandler", associations, RegistrationCategory.Bitness64);

                Assert.Null(root.OpenSubKey(@"Directory\ShellEx\ContextMenuHandlers\DirectoryShellHandler"));
                Assert.Empty(root.OpenSubKey(@"Directory\ShellEx\ContextMenuHandlers").GetSubKeyNames());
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
