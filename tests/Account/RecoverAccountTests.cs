using System.Threading.Tasks;
using ApiResults;
using Configuration;
using ResourceStrings;
using Session;
using Stubs;
using Xunit;

namespace Tests.Account
{
	public class RecoverAccountTests
	{
		[Fact]
		public async Task TheRecoveryStepReadsAnErrorFromARefusedCallOnly()
		{
			using (var service = new AccountService())
			{
				ServerConfig.ApiBaseUrl = service.BaseUrl;
				UserSession.Singleton = new UserSession { Token = "token" };

				ApiResult refused = await AsyncApiCalls.ApiClient.PostAsync(StringTable.dlkG5CVw4QA(42694), (object)"ann");
				Assert.Equal("refused by the stand-in service", refused.GetErrorMessage());

				ApiResult accepted = await AsyncApiCalls.ApiClient.PostAsync("Account/IsRepeatAccount", new { UserName = "ann" });
				Assert.True(accepted.IsSuccess());
				Assert.Null(accepted.GetErrorMessage());
			}
		}
	}
}
