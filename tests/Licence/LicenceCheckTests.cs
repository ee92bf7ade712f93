using System;
using System.Collections.Generic;
using System.Reflection;
using App.Io;
using Authorization;
using LicenseHelper;
using Permissions2;
using UpdateChecks;
using UpdateService;
using Xunit;

namespace Tests.Licence
{
	public class LicenceCheckTests
	{
		[Theory]
		[InlineData(EntryKind.File, true)]
		[InlineData(EntryKind.Directory, false)]
		[InlineData(EntryKind.Drive, true)]
		[InlineData(EntryKind.Overlay, false)]
		[InlineData(EntryKind.Valid, true)]
		public void EachKindReadsItsOwnFlag(EntryKind kind, bool set)
		{
			Assert.Equal(set, LicenseChecker.IsFlagSet(kind, "10101"));
			Assert.Equal(!set, LicenseChecker.IsFlagSet(kind, "01010"));
		}

		[Theory]
		[InlineData(null)]
		[InlineData("")]
		[InlineData("111")]
		public void TooFewFlagsCoverNothing(string flags)
		{
			Assert.False(LicenseChecker.IsFlagSet(EntryKind.File, flags));
		}

		[Fact]
		public void TrialCoversItsKindsUntilItEnds()
		{
			UpdateStore.VrPT8mmFnR(new LicenseRules { TrialEnd = DateTime.Now.AddDays(1), TrialFlags = "11000" });
			Assert.True(LicenseChecker.IsWithinTrialPeriod(EntryKind.Directory));
			Assert.False(LicenseChecker.IsWithinTrialPeriod(EntryKind.Drive));

			UpdateStore.VrPT8mmFnR(new LicenseRules { TrialEnd = DateTime.Now.AddMinutes(-1), TrialFlags = "11000" });
			Assert.False(LicenseChecker.IsWithinTrialPeriod(EntryKind.Directory));
		}

		// The trial, registration and format permissions are switches of the licence rules; none is
		// on unless the rules name it.
		[Fact]
		public void PermissionsFollowTheRulesSwitches()
		{
			UpdateStore.VrPT8mmFnR(new LicenseRules { Features = new List<string> { "Trial" } });
			Assert.True(PermissionChecks.IsTrialAllowed());
			Assert.False(PermissionChecks.IsRegistrationAllowed());
			Assert.False(PermissionChecks.IsFormatAllowed());
		}

		// TryStartUpdate itself names ThemeLoader, a WPF type, so Mono cannot run it; this is the
		// licence check it refuses on: a licence flag, else the trial. Unregistered and past the
		// trial, nothing passes, whatever the trial covered.
		[Fact]
		public void WithoutLicenceNothingPassesOnceTheTrialIsOver()
		{
			UpdateStore.VrPT8mmFnR(new LicenseRules { TrialEnd = DateTime.Now.AddMinutes(-1), TrialFlags = "11111" });
			Assert.False(UpdateChecker.IsLicensed(EntryKind.File));
		}

		// The program's own version is the hidden string 25524, "S25524" with the string stand-in.
		[Theory]
		[InlineData("S25525", true)]
		[InlineData("S25524", false)]
		[InlineData("S25523", false)]
		[InlineData("", false)]
		public void OnlyANewerVersionIsOffered(string version, bool offered)
		{
			MethodInfo isNewer = typeof(UpdateManager).GetMethod("IsNewerVersion", BindingFlags.NonPublic | BindingFlags.Static);
			var request = new DownloadRequest { Url = "http://127.0.0.1/setup.exe", Version = version };
			Assert.Equal(offered, (bool)isNewer.Invoke(null, new object[] { request }));
		}
	}
}
