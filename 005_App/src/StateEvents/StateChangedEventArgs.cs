/*
 * Event data for a state change of the CommandContext given at construction. The change kind,
 * status text and error code can be set later.
 */
using ShellIntegration;
using System;
using Shell.Modes;

namespace StateEvents
{
    public class StateChangedEventArgs : EventArgs
    {
		private string statusText;

		private int errorCode;

		private CommandContext origin;

		internal StateFlags changeKind;

		public StateFlags GetChangeKind()
		{
			return changeKind;
		}

		public void SetChangeKind(StateFlags value)
		{
			changeKind = value;
		}

		public CommandContext GetOrigin()
		{
			return origin;
		}

		public string GetStatusText()
		{
			return statusText;
		}

		public void SetStatusText(string value)
		{
			statusText = value;
		}

		public int GetErrorCode()
		{
			return errorCode;
		}

		public void SetErrorCode(int value)
		{
			errorCode = value;
		}

		internal StateChangedEventArgs(CommandContext owner)
		{
			statusText = string.Empty;
			changeKind = StateFlags.None;
			origin = owner;
			// Until set, the change kind is None, the status text is empty and the error code is
			// -1.
			errorCode = -1;
			statusText = string.Empty;
		}
	}
}
