/*
 * Reapplies the shell context menu when it is installed or a trial is allowed, then removes the
 * first app-data directory from the effect settings.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using ShellIntegration;
using InstallStateChecks;
using Permissions2;
using VisualEffects;

namespace Maintenance;

internal class TempFolderCleaner
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void DeleteTempFolder()
	{
		bool flag = ContextMenuInstallCheck.IsContextMenuInstalled();
		if (PermissionChecks.IsTrialAllowed())
		{
			flag = true;
		}
		if (flag)
		{
			ContextMenuRegistrar.ApplyContextMenuAsync(true, true);
		}
		try
		{
			// A non-recursive delete fails on a non-empty folder; the catch ignores that and any
			// other error.
			Directory.Delete(EffectState.GetEffectSettings().GetAppDataDir()[0]);
		}
		catch (Exception)
		{
		}
	}
}
