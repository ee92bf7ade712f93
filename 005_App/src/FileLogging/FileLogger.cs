/*
 * Appends lines to a log file, each prefixed with a sortable local timestamp and the process name.
 * A named system mutex, created once in the static constructor, serializes writers across
 * processes. Error and Delete add level markers, and Move writes the message unchanged.
 */
namespace FileLogging
{
	internal class FileLogger : LoggingAbstractions.IFileOperations
	{
		private static readonly System.Threading.Mutex LogMutex;

		private readonly string _logPath;

		public FileLogger(string logPath)
		{
			_logPath = logPath;
		}

		private void Write(string message)
		{
			// Any failure while opening or writing the file is discarded, so logging never throws
			// to callers.
			try
			{
				LogMutex.WaitOne();
				using (System.IO.StreamWriter writer = System.IO.File.AppendText(_logPath))
				{
					string timestamp = System.DateTime.Now.ToString("s");
					writer.WriteLine(string.Format("{0} {1} {2}", timestamp, System.Diagnostics.Process.GetCurrentProcess().ProcessName, message));
					writer.Flush();
				}
			}
			catch (System.Exception)
			{
			}
			finally
			{
				LogMutex.ReleaseMutex();
			}
		}

		public void Error(string message)
		{
			Write("[E] " + message);
		}

		public void Delete(string message)
		{
			Write("[W] " + message);
		}

		public void Move(string message)
		{
			Write(message);
		}

		static FileLogger()
		{
			LogMutex = new System.Threading.Mutex(initiallyOwned: false, "CyneBexLog");
		}
	}
}
