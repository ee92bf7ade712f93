/*
 * Wraps Win32 console functions so the process can create, attach to or free a console window.
 * InitConsole allocates a new console. Only when a debugger is attached does it also rebind
 * standard output to that console and write a message there. AttachToParentConsole and
 * ReleaseConsole pass straight through to the Win32 calls.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Localization;

namespace ConsoleHost
{
	public class ConsoleWindow
	{
		[DllImport("kernel32.dll", EntryPoint = "AllocConsole")]
		private static extern bool AllocConsole();

		[DllImport("kernel32.dll", EntryPoint = "FreeConsole")]
		private static extern bool FreeConsole();

		[DllImport("kernel32.dll", EntryPoint = "GetStdHandle", SetLastError = true)]
		private static extern IntPtr GetStdHandle(int stdHandle);

		[DllImport("kernel32.dll", EntryPoint = "SetStdHandle", SetLastError = true)]
		private static extern bool SetStdHandle(int stdHandle, IntPtr handle);

		[DllImport("kernel32.dll", EntryPoint = "CreateFile", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern IntPtr CreateFile([MarshalAs(UnmanagedType.LPTStr)] string fileName, [MarshalAs(UnmanagedType.U4)] uint desiredAccess, [MarshalAs(UnmanagedType.U4)] FileShare shareMode, IntPtr securityAttributes, [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition, [MarshalAs(UnmanagedType.U4)] FileAttributes flagsAndAttributes, IntPtr templateFile);

		[DllImport("kernel32.dll", EntryPoint = "AttachConsole")]
		private static extern bool AttachConsole(int processId);

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void RedirectConsoleOutput()
		{
			// -11 is the Win32 STD_OUTPUT_HANDLE value, so this reads the current standard output
			// handle.
			IntPtr stdOut = GetStdHandle(-11);
			// "CONOUT$" opens the active console screen buffer directly, whatever standard output
			// currently points at.
			IntPtr consoleHandle = CreateFile("CONOUT$", 3221225472u, FileShare.Write, IntPtr.Zero, FileMode.OpenOrCreate, (FileAttributes)0, IntPtr.Zero);
			// Standard output is replaced only when the console handle differs from it.
			// Console.SetOut is needed because Console caches its writer, and AutoFlush makes each
			// write appear at once.
			if (consoleHandle != stdOut)
			{
				SetStdHandle(-11, consoleHandle);
				Console.SetOut(new StreamWriter(Console.OpenStandardOutput(), Console.OutputEncoding)
				{
					AutoFlush = true
				});
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool AttachToParentConsole(int processId = -1)
		{
			// The default -1 is the Win32 value for attaching to the parent process's console. The
			// Win32 result is returned as is.
			return AttachConsole(processId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool InitConsole()
		{
			bool result = AllocConsole();
			if (Debugger.IsAttached)
			{
				RedirectConsoleOutput();
				Console.WriteLine(Messages.GetString(6864));
			}
			// The AllocConsole result is returned whether or not the debugger branch ran.
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ReleaseConsole()
		{
			FreeConsole();
		}
	}
}
