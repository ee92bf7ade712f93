using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyneBex.Common.Managers;
using SettingsPersistence;
using ExtendedFiles;
using FolderRecordSources;
using Xunit;

namespace Tests.Records
{
    public class RecordStoreTests
    {
        private static string DataFile(string name) => Path.Combine(AppPaths.DataDirectory, name);

        [Fact]
        public void RemovingMissingFoldersRewritesTheFileTheShellExtensionReads()
        {
            Directory.CreateDirectory(AppPaths.DataDirectory);
            FileSerializer.Save(new List<ExtendedFile>
            {
                new ExtendedFile { Path = @"C:\gone", Color = "red", Time = 10 },
                new ExtendedFile { Path = @"C:\kept", IconPath = "k.ico", Time = 20 },
            }, DataFile("folders.json"), true);
            try
            {
                // The folder page lists what the file holds.
                Assert.Equal(new[] { @"C:\gone", @"C:\kept" }, FolderRecordSource.GetCustomFolderColor().Select(r => r.Path));

                List<ExtendedFile> changed = null;
                FolderRecordSource.GetFolderRecordManager().FolderRecordChange += list => changed = list;
                FolderRecordSource.Instance.RemoveRecords(new List<string> { @"C:\gone" });

                Assert.Equal(new[] { @"C:\kept" }, changed.Select(r => r.Path));
                var shell = FolderRecordStore.GetFolderRecords().Single();
                Assert.Equal((@"C:\kept", "k.ico", 20L), (shell.Path, shell.IconPath, shell.Time));
            }
            finally
            {
                File.Delete(DataFile("folders.json"));
            }
        }

        [Theory]
        [InlineData("dir", FileState.Directory)]
        [InlineData("file.txt", FileState.File)]
        [InlineData("missing", FileState.File_Not_Exit)]
        public void RefreshSetsTheStateThePagesShowFromTheDisk(string name, FileState expected)
        {
            var root = Path.Combine(Path.GetTempPath(), "records-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "dir"));
            File.WriteAllText(Path.Combine(root, "file.txt"), "x");
            try
            {
                var record = new ExtendedFile { Path = Path.Combine(root, name) };
                ExtendedFileHelper.Refresh(record);
                Assert.Equal(expected, record.GetState());
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
