/*
 * Process helpers built on performance counters and the shell. Instance names are tried one by
 * one, and a counter's value on each is compared with a process id; on a match, a second counter
 * gives the id of the process returned. Other helpers read the foreground window's process, launch
 * a file, or pick a process by name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Diagnostics;
using System.Resources;
using System.IO;
using SettingsPersistence;

namespace ProcessHelpers
{
	public static class ProcessUtils {
		/// <summary>
		/// Index 0 uses the bare process name, and later indexes append the looked-up separator and
		/// the index, as in name, name+sep+1, name+sep+2. It returns the first name whose counter
		/// equals a. If none match, it returns the last name tried, or null when no processes have
		/// that name.
		/// </summary>
		private static string GetInstanceName(int a) {
			string s = Process.GetProcessById(a).ProcessName;
			Process[] ss = Process.GetProcessesByName(s);
			string n = null;
			for (int i = 0; i < ss.Length; i++)
			{
				n = i == 0 ? s : s + LookupStrings.Get(18786) + i.ToString();
				PerformanceCounter pro = new PerformanceCounter(LookupStrings.Get(48554), LookupStrings.Get(48572), n);
				if ((int)pro.NextValue() == a)
				{
					return n;
				}
			}
			return n;
		}
		private static Process GetParentProcess(string a) {
			PerformanceCounter pnProc = new PerformanceCounter(LookupStrings.Get(48554), LookupStrings.Get(48596), a);
			Process fatherPro = Process.GetProcessById((int)pnProc.NextValue());
			return fatherPro;
		}
		/// <summary>
		/// This uses the same name scan, but on a match it reads the second counter on that
		/// instance and returns the process with that id; null when nothing matches.
		/// </summary>
		public static Process GetInstanceProcess(this Process a) {
			string s = a.ProcessName;
			Process[] ss = Process.GetProcessesByName(s);
			string n = null;
			for (int i = 0; i < ss.Length; i++)
			{
				n = i == 0 ? s : s + LookupStrings.Get(18786) + i.ToString();
				PerformanceCounter pro = new PerformanceCounter(LookupStrings.Get(48554), LookupStrings.Get(48572), n);
				if (pro.NextValue() == a.Id)
				{
					PerformanceCounter pnProc = new PerformanceCounter(LookupStrings.Get(48554), LookupStrings.Get(48596), n);
					int pid = (int)pnProc.NextValue();
					Process fatherPro = Process.GetProcessById(pid);
					return fatherPro;
				}
			}
			return null;
		}
		public static Process GetForegroundProcess() {
			int id;
			NativeMethods2.GetWindowThreadProcessId(NativeMethods2.GetForegroundWindow(), out id);
			return Process.GetProcessById(id);
		}
		public static Process StartElevated(string a, string b) {
			return ProcessUtils.StartProcess(a, b, true);
		}
		/// <summary>
		/// The working directory and file name are both taken from a. Start failures are logged,
		/// not thrown, so the returned Process may never have started.
		/// </summary>
		public static Process StartProcess(string a, string b, bool k = false) {
			string fileName = Path.GetFileName(a);
			string directoryName = Path.GetDirectoryName(a);
			Process process = new Process
			{
				StartInfo = new ProcessStartInfo
				{
					WorkingDirectory = directoryName,
					UseShellExecute = true,
					FileName = fileName,
					CreateNoWindow = true,
					Arguments = b,
					Verb = (k ? LookupStrings.Get(48638) : "")
				}
			};
			try
			{
				process.Start();
			}
			catch (Exception ex)
			{
				Logger.Error(ex, LookupStrings.Get(48652));
			}
			return process;
		}
		public static Process FindProcessByName(string a) {
			Process[] sArray = Process.GetProcessesByName(a);
			if (sArray == null)
			{
				return null;
			}
			// This is the first process found, or null when none has that name.
			return sArray.FirstOrDefault<Process>();
		}
	}
}
