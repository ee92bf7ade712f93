using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using App.Interop.Sequential;
using AppUpdate;
using System.Windows.Forms;
using CyneBex.Common;
using DirectoryMenu;
using FileMenu;
using Menus.Cache;
using ShellMenus;
using Xunit;

namespace Tests.Shell
{
    public class ContextMenuTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "shellmenu-" + Guid.NewGuid().ToString("N"));

        public ContextMenuTests()
        {
            var templates = Path.Combine(folder, "Templates");
            Directory.CreateDirectory(Path.Combine(templates, "Text"));
            Directory.CreateDirectory(Path.Combine(templates, "Sheets"));
            File.WriteAllText(Path.Combine(templates, "Text", "Note.txt"), "");
            File.WriteAllText(Path.Combine(templates, "Text", "Readme.md"), "");
            File.WriteAllText(Path.Combine(templates, "Sheets", "Table.csv"), "");
            File.WriteAllText(Path.Combine(templates, "Letter.rtf"), "");
            var icon = Path.Combine(folder, "custom.png");
            using (var bitmap = new Bitmap(8, 8))
            {
                bitmap.Save(icon);
            }
            ItemFactory.SetFolderPath(templates);
            MenuState.ClearMenuItems();
            Host.GetInstance().GetSettings().SetCustomIconPath(icon);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static ToolStripMenuItem[] Sub(ToolStripMenuItem item) => item.DropDownItems.OfType<ToolStripMenuItem>().ToArray();

        [Fact]
        public void FolderSelectionGetsTheTemplateMenu()
        {
            var handler = new DirectoryShellHandler();
            handler.SetSelectedPaths(new[] { folder });

            var menu = new ShellContextMenu2().BuildContextMenu(handler, TargetKind.Folder);

            Assert.Equal(3, menu.Items.Count);
            var top = Assert.IsType<ToolStripMenuItem>(menu.Items[1]);
            Assert.Equal("New Blank File Here", top.Text);
            Assert.Equal(new[] { "Sheets", "Text", "Document Template", "Open file(s) folder", "Refresh", "Settings", "About" }, Sub(top).Select(i => i.Text));
            Assert.Equal(new[] { "Note", "Readme" }, Sub(Sub(top)[1]).Select(i => i.Text));
            Assert.All(Sub(Sub(top)[1]), i => Assert.Equal(new Size(20, 16), i.Image.Size));
            Assert.Equal(new[] { "Letter", "Blank File" }, Sub(Sub(top)[2]).Select(i => i.Text));
            Assert.Equal(ActionKind.ShellOption, ((ActionEntry)Sub(Sub(top)[2])[1].Tag).GetKind());
        }

        [Fact]
        public void FileSelectionSeesTemplatesAddedSinceTheCacheWasCleared()
        {
            var handler = new FileShellHandler();
            handler.SetSelectedPaths(new[] { Path.Combine(folder, "custom.png") });
            var builder = new ShellContextMenu2();
            builder.BuildContextMenu(handler, TargetKind.Mixed);

            File.WriteAllText(Path.Combine(ItemFactory.GetFolderPath(), "Sheets", "Budget.csv"), "");
            var cached = (ToolStripMenuItem)builder.BuildContextMenu(handler, TargetKind.Mixed).Items[1];
            Assert.Equal(new[] { "Table" }, Sub(Sub(cached)[0]).Select(i => i.Text));

            Sub(cached).Single(i => i.Text == "Refresh").PerformClick();
            var fresh = (ToolStripMenuItem)builder.BuildContextMenu(handler, TargetKind.Mixed).Items[1];
            Assert.Equal("New Blank File Here", fresh.Text);
            Assert.Equal(new[] { "Budget", "Table" }, Sub(Sub(fresh)[0]).Select(i => i.Text));
        }

        [Fact]
        public void BlankFileAndTemplatesAreCreatedUnderFreeNames()
        {
            var target = Directory.CreateDirectory(Path.Combine(folder, "target")).FullName;
            var note = Path.Combine(ItemFactory.GetFolderPath(), "Text", "Note.txt");
            File.WriteAllText(note, "hello");
            // The commands RunAction and RunTemplate build for a selected folder, each twice.
            for (int i = 0; i < 2; i++)
            {
                UpdateLauncher.RunUpdate(CommandFactory.CreateActionCommand(new[] { target }, ActionKind.ShellOption, "Blank File"));
                UpdateLauncher.RunUpdate(CommandFactory.CreateActionCommand(new[] { target }, ActionKind.Template, "Letter"));
                UpdateLauncher.RunUpdate(CommandFactory.CreateTemplateCommand(new[] { target }, note, "Note"));
            }

            Assert.Equal(new[] { "Blank File", "Blank File (2)", "Letter (2).rtf", "Letter.rtf", "Note (2).txt", "Note.txt" },
                Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(target, "Note (2).txt")));
        }

        [Fact]
        public void OpenFolderTargetsTheFolderOfTheSelectedFiles()
        {
            var command = CommandFactory.CreateOpenFolderCommand(new[] { Path.Combine(folder, "custom.png"), Path.Combine(folder, "b.txt") });

            Assert.Equal(folder, UpdateLauncher.TargetFolder(command));
        }

        [Theory]
        [InlineData(ReadResult.VerbsOnly)]
        [InlineData(ReadResult.DefaultOnly)]
        public void VerbAndDefaultQueriesAddNoEntries(ReadResult flags)
        {
            var handler = new DirectoryShellHandler();
            handler.SetSelectedPaths(new[] { folder });

            Assert.Equal(0, ((IDataStream)handler).GetCommandString(IntPtr.Zero, 0, 100, 200, flags));
        }

        [Fact]
        public void CommandTextBeyondTheMenuFails()
        {
            var handler = new DirectoryShellHandler();
            handler.SetSelectedPaths(new[] { folder });
            var text = new StringBuilder(64);

            Assert.Equal(0, ((IDataStream)handler).GetCommandString(1, NameFormat.Info, 0, text, text.Capacity));
            Assert.Equal(-2147467259, ((IDataStream)handler).GetCommandString(3, NameFormat.Name, 0, text, text.Capacity));
        }
    }
}
