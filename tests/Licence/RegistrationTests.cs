using Configuration;
using LicenseContracts;
using Session;
using SessionHub;
using Stubs;
using Xunit;

namespace Tests.Licence
{
	public class RegistrationTests
	{
		[Fact]
		public void RefusedRegistrationLeavesNoLicenceAndTheReason()
		{
			using (var service = new AccountService())
			{
				ServerConfig.ApiBaseUrl = service.BaseUrl;
				UserSession.Singleton = new UserSession { Token = "token" };

				SessionState.WriteUserInfo(new LicenseRequest { UserName = "ann", Pwd = "secret", IsRegSave = true });

				LicenseRequest record = SessionState.ConfigReader;
				Assert.False(record.IsRegister());
				Assert.Null(record.ipkYoQVAhq());
				Assert.False(string.IsNullOrEmpty(record.SAYY269JnE()));
				Assert.Equal("ann", record.getRegisterUserName());
			}
		}
	}
}
