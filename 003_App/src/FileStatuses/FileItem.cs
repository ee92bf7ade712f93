namespace FileStatuses
{
	/// <summary>A file or folder of a list and whether it is still there.</summary>
	public class FileItem
	{
		public string Path { get; set; }

		public FileStatus Statue { get; set; }
	}

	public enum FileStatus
	{
		Normal,
		NotFound
	}
}
