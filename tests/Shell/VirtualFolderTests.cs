using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlphabetGrouping;
using ColumnModel;
using ComStreams;
using ComVariantInterop;
using CyneBex.Common;
using FileExplorer.Nodes;
using Interop.Visibility;
using ObjectEvents;
using ShellIntegration;
using ShellItems;
using Xunit;

namespace Tests.Shell
{
    /// <summary>
    /// Writes the record files the main program keeps in its data folder once for the class, and
    /// removes them at the end.
    /// </summary>
    public class RecordFilesFixture : IDisposable
    {
        internal static readonly string Missing = Path.Combine(Path.GetTempPath(), "cachesvc-" + Guid.NewGuid().ToString("N"));

        private static readonly string[] names = { "files.json", "folders.json", "drives.json", "overlays.json" };

        internal static string P(string name) => Path.Combine(Missing, name);

        public RecordFilesFixture()
        {
            Directory.CreateDirectory(AppPaths.DataDirectory);
            // Newest first, as Colors.exe keeps them.
            ObjectStore.Save(new List<FileRecord>
            {
                new FileRecord { Path = P("O2").ToLower(), Color = "blue", Time = 60 },
                new FileRecord { Path = P("a.txt"), Color = "red", Time = 30 },
                new FileRecord { Path = P("b.txt"), IconPath = "i.ico", Time = 10 },
            }, Path.Combine(AppPaths.DataDirectory, "files.json"), true);
            ObjectStore.Save(new List<FolderRecord> { new FolderRecord { Path = P("dir"), Color = "red", Time = 20 } }, Path.Combine(AppPaths.DataDirectory, "folders.json"), true);
            ObjectStore.Save(new List<DriveRecord> { new DriveRecord { Path = P("drive"), Color = "green", Time = 40 } }, Path.Combine(AppPaths.DataDirectory, "drives.json"), true);
            ObjectStore.Save(new List<OverlayRecord>
            {
                new OverlayRecord { Path = P("o1"), Category = 2, Time = 5 },
                new OverlayRecord { Path = P("O2"), Category = 3, Time = 50 },
            }, Path.Combine(AppPaths.DataDirectory, "overlays.json"), true);
            CacheService.LoadRecords(-1);
        }

        public void Dispose()
        {
            foreach (var name in names)
            {
                File.Delete(Path.Combine(AppPaths.DataDirectory, name));
            }
        }
    }

    public class VirtualFolderTests : IClassFixture<RecordFilesFixture>
    {
        private static ItemNode Category(int id, string color = null, string iconPath = null)
        {
            var node = new ItemNode();
            node.SetId(id);
            node.SetColor(color);
            node.SetIconPath(iconPath);
            return node;
        }

        private static string[] Paths(IEnumerable<ShellExtension2> items) => items.Select(i => Path.GetFileName(i.ToString())).ToArray();

        [Theory]
        // Recent: overlays and records together, newest first; the file record of overlay O2
        // (its path in other case) is left out.
        [InlineData(1, null, null, "O2,drive,a.txt,dir,b.txt,o1")]
        // Overlays in the order they were stored.
        [InlineData(2, null, null, "o1,O2")]
        // A category by colour: files, folders and drives of that colour, newest first.
        [InlineData(7, "red", null, "a.txt,dir")]
        // A category by icon when it has no colour.
        [InlineData(7, null, "i.ico", "b.txt")]
        // Neither: every record.
        [InlineData(7, null, null, "o2,drive,a.txt,dir,b.txt")]
        public void EachCategoryListsItsRecords(int id, string color, string iconPath, string expected)
        {
            var items = CacheService.BuildListing(Category(id, color, iconPath));

            Assert.Equal(expected.Split(','), Paths(items));
            Assert.All(items, i => Assert.IsType<FileItem>(i));
        }

        [Fact]
        public void CategoriesAreRecentOverlaysAndEachStyleAndTheirIdsReadBack()
        {
            var categories = CacheService.GetCachedItems().ToList();

            Assert.Equal(new[] { "Recent", "Overlays", "blue", "red", "green", "i" }, categories.Select(c => c.GetDisplayName()));
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, categories.Select(c => c.ShellFolder.GetId()));
            // The byte a category writes, read back as RootShellItem.DeserializeItem does (its
            // type initializer needs a GUID from the hidden strings, so it is not created here).
            var stream = new MemoryStream();
            categories[3].SerializeItem(new BinaryWriter(stream));
            stream.Position = 0;
            Assert.Equal("red", CacheService.FindCachedItem(new BinaryReader(stream).ReadByte()).GetDisplayName());
        }

        [Fact]
        public void ColourComesBeforeIcon()
        {
            Assert.Equal(new[] { "a.txt", "dir" }, Paths(CacheService.BuildStyledListing(Category(7, "red", "i.ico"))));
        }

        [Theory]
        [InlineData(2, 3, "O2")]
        [InlineData(2, 2, "o1")]
        [InlineData(2, 9, "")]
        [InlineData(3, 0, "o2,drive,a.txt,dir,b.txt")]
        public void SystemFolderModesListOverlaysOfTheCategoryOrByStyle(int mode, int id, string expected)
        {
            var items = CacheService.GetListingForMode(mode, Category(id));

            Assert.Equal(expected.Length == 0 ? new string[0] : expected.Split(','), Paths(items));
        }

        [Fact]
        public void OtherModesGiveNoListing()
        {
            Assert.Null(CacheService.GetListingForMode(1, Category(1)));
        }

        [Theory]
        [InlineData(ItemVisibility.Folders, 2)]
        [InlineData(ItemVisibility.NonFolders, 0)]
        public void CategoryListsOnlyWhenFoldersAreAsked(ItemVisibility kinds, int count)
        {
            var items = new FolderItemNode(Category(2)).EnumerateChildren(new ObjectEventArgs(kinds, IntPtr.Zero));

            Assert.Equal(count, items.Cast<object>().Count());
        }

        [Fact]
        public void FileItemIdIsReadBackByItsCategory()
        {
            var item = new FileItem(RecordFilesFixture.P("a.txt"));
            var stream = new MemoryStream();
            item.WriteItemData(new BinaryWriter(stream));
            stream.Position = 0;

            var back = new FolderItemNode(Category(7)).DeserializeItem(new BinaryReader(stream));

            Assert.Equal(item.FilePath, Assert.IsType<FileItem>(back).FilePath);
        }

        [Fact]
        public void UnknownItemTagReadsAsNothing()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write((byte)7);
            writer.Write("x");
            stream.Position = 0;

            Assert.Null(new FolderItemNode(Category(7)).DeserializeItem(new BinaryReader(stream)));
        }

        [Theory]
        [InlineData(0, "S1032")]
        [InlineData(1, "S4090")]
        [InlineData(2, "A")]
        [InlineData(27, "Z")]
        public void GroupsAreNamedByLetter(int group, string name)
        {
            Assert.Equal(name, new AlphabetGroupComparer(null, new ColumnHeader("Name")).GetColumnText(group));
        }

        [Fact]
        public void GroupsSortEmptyThenOtherThenLetters()
        {
            var groups = new AlphabetGroupComparer(null, new ColumnHeader("Name"));

            Assert.True(groups.CompareColumns(0, 1) < 0);
            Assert.True(groups.CompareColumns(1, 2) < 0);
            Assert.True(groups.CompareColumns(27, 2) > 0);
        }

        [Fact]
        public unsafe void DraggedFileStreamSeeksBackAndReportsAFailedSeek()
        {
            var adapter = new StreamAdapter(new MemoryStream(new byte[] { 1, 2, 3, 4 }));
            var buffer = new byte[1];
            adapter.ReadChunk(buffer, 0, 1);
            adapter.ReadChunk(buffer, 0, 1);

            Assert.Equal(0, adapter.Seek(-2, 1, null));
            adapter.ReadChunk(buffer, 0, 1);
            Assert.Equal(1, buffer[0]);
            // Past the start the stream refuses the position.
            Assert.True(adapter.Seek(-5, 1, null) < 0);
        }

        [Fact]
        public void ItemWithoutValueFallsInTheEmptyGroup()
        {
            // A column that was never placed has no value for the item.
            Assert.Equal(0, new AlphabetGroupComparer(null, new ColumnHeader("Name")).GetItemAttributes(new FileItem(RecordFilesFixture.P("a.txt"))));
        }
    }
}
