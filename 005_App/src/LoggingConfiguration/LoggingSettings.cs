
/*
 * Holds the logging state: an enabled flag, a logging mode and a log file path. Construction and
 * enabling are internal to the assembly, while mode and path can be set by anyone.
 */
namespace LoggingConfiguration

{

	public class LoggingSettings

	{

		private bool _isEnabled;



		private ShellFlags _loggingMode;



		private string _logPath;



		internal LoggingSettings()

		{

		}



		public bool IsEnabled()

		{

			return _isEnabled;

		}



		internal void SetEnabled(bool enabled)

		{

			_isEnabled = enabled;

		}



		public ShellFlags LoggingMode

		{

			get

			{

				return _loggingMode;

			}

			set

			{

				_loggingMode = value;

			}

		}



		public string LogPath

		{

			get

			{

				return _logPath;

			}

			set

			{

				_logPath = value;

			}

		}

	}

}
