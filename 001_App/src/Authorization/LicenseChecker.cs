/*
 * Decides whether a feature kind is enabled and whether a login is needed, using flag strings in
 * which each character position stands for one EntryKind value; RequireLogin shows a LoginWindow
 * modally, taken from GetOrCreateMainWindow, when no login is present.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using App.Io;
using WindowManagement;
using SessionHub;
using LicenseHelper;
using App.Text;
using su7BK7eSsnjOTZdC8Hg;
using Dialogs2;
using Localization2;
using Auth.Login;

namespace Authorization;

internal class LicenseChecker
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool IsFlagSet(EntryKind kind, string flags)
	{
		// Strings under four characters, including null, count as no flags set.
		if (flags == null || flags.Length < 4)
		{
			return false;
		}
		int num = (int)kind;
		// For flags "0100", a kind whose value is 1 reads '1' and gives true.
		return flags[num] == '1';
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool IsFlagSetInConfig(EntryKind kind)
	{
		string flags = SessionState.ConfigReader.ipkYoQVAhq();
		return IsFlagSet(kind, flags);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool IsWithinTrialPeriod(EntryKind kind)
	{
		bool result = false;
		// The UpdateStore flags count only while the first value is below its limit; otherwise the
		// result stays false.
		if (hUT9KlemS4ZTZXsVuXY.InDNABRAfy0() < UpdateStore.agrTX6UjCg().JpizWapxKS())
		{
			result = IsFlagSet(kind, UpdateStore.agrTX6UjCg().GUTzV1xE08());
		}
		return result;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool RequireLogin(bool showMessage = true, bool allowLogin = true)
	{
		bool result = true;
		if (!UpdateStore.agrTX6UjCg().xGRzkPypJa())
		{
			return result;
		}
		if (LoginManager.dmGW9gIMJn().ONiWGav0aW() == null)
		{
			Window tempMain = null;
			if (!allowLogin)
			{
				return false;
			}
			tempMain = GetOrCreateMainWindow(showMessage);
			// True only when the modal dialog returns true; false or null both give false.
			result = Application.Current.Dispatcher.Invoke(() => WindowManager.ShowModal(tempMain) == true);
		}
		return result;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Window GetOrCreateMainWindow(bool showMessage)
	{
		Window tempMain = null;
		UiQueue.RunOnUiThread(delegate
		{
			if (Application.Current.MainWindow == null)
			{
				tempMain = new LoginWindow();
			}
		});
		if (showMessage)
		{
			MessageBoxHelper.ShowWarningMessage(StringExtensions.ResolveText(UiStrings.noLoginNeedLogin));
		}
		// When a main window already existed, a LoginWindow is still created here, so one is
		// always returned.
		if (tempMain == null)
		{
			tempMain = new LoginWindow();
		}
		return tempMain;
	}
}
