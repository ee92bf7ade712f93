using System.IO;
using AccountLogin;
using Xunit;

namespace Tests.Account
{
	public class LoginSettingsTests
	{
		[Fact]
		public void AutoSignInTurnsRememberPasswordOnButNotOff()
		{
			LoginSettings settings = new LoginSettings();
			settings.RememberPassWord = false;
			settings.AutoLogin = false;
			Assert.False(settings.RememberPassWord);

			settings.AutoLogin = true;
			Assert.True(settings.RememberPassWord);

			settings.AutoLogin = false;
			Assert.True(settings.RememberPassWord);
		}

		[Fact]
		public void RememberedSignInFormLoadsBackAsSaved()
		{
			string path = Path.Combine(Path.GetTempPath(), "login-settings-test.json");
			LoginSettings settings = new LoginSettings { UserName = "ann", PassWord = "secret" };
			settings.AutoLogin = false;
			settings.RememberPassWord = false;
			FileStorage.SerializeObjectToFile(settings, path, true);

			LoginSettings loaded = FileStorage.DesConfig<LoginSettings>(path, true);

			Assert.Equal("ann", loaded.UserName);
			Assert.Equal("secret", loaded.PassWord);
			Assert.False(loaded.AutoLogin);
			Assert.False(loaded.RememberPassWord);
			File.Delete(path);
		}

		[Fact]
		public void SignInAndSignOutReachTheAccountViewOnOneToken()
		{
			var seen = new System.Collections.Generic.List<bool>();
			object listener = new object();
			MessengerHub.Instance().RegisterListener<bool>(listener, EventNames.LoginStatusChange, seen.Add);

			MessengerHub.GetDefault().Send<bool>(true, "LoginSuccess");
			MessengerHub.Instance().PublishEvent(false, EventTypeConstant.PM_LOGOUT);
			MessengerHub.Instance().UnRegisterListener(listener);
			MessengerHub.GetDefault().Send<bool>(true, "LoginSuccess");

			Assert.Equal(new[] { true, false }, seen);
		}
	}
}
