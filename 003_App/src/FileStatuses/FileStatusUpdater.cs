/*
 * Sets a file item's status from the file system: Normal when its path names an existing file or
 * directory, NotFound otherwise; a null item is ignored.
 */
using System.IO;

namespace FileStatuses
{
	public class FileStatusUpdater {
		public static void UpdateFileStatus(FileItem a) {
			if (a == null)
			{
				return;
			}
			string path = a.Path;
			if (!File.Exists(path))
			{
				if (Directory.Exists(path))
				{
					a.Statue = FileStatus.Normal;
					return;
				}
				a.Statue = FileStatus.NotFound;
				return;
			}
			else
			{
				a.Statue = FileStatus.Normal;
			}
		}
		public FileStatusUpdater() {
		}
	}
}
