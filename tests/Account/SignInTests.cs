using ApiResults;
using Configuration;
using Session;
using Stubs;
using UpdateService;
using Xunit;

namespace Tests.Account
{
	public class SignInTests
	{
		[Fact]
		public void SignInFromTheFormIsRefusedByTheStandIn()
		{
			using (var service = new AccountService())
			{
				ServerConfig.ApiBaseUrl = service.BaseUrl;
				LoginManager.Load();
				LoginRequest request = new LoginRequest();
				request.SetUserName("ann");
				request.SetPassword("secret");
				Assert.Contains("\"UserName\":\"ann\"", JsonHelper.Serialize(request));

				ApiResult result = ApiClient.Post2Api("/api/Auth/login", request);

				Assert.False(result.IsSuccess());
				Assert.Equal("refused by the stand-in service", result.GetError());
				Assert.Null(result.GetData());
			}
		}

		[Fact]
		public void ACallWithoutAModelIsRefusedAndTheServiceStillAnswersASignIn()
		{
			using (var service = new AccountService())
			{
				ServerConfig.ApiBaseUrl = service.BaseUrl;
				UserSession.Singleton = new UserSession { Token = "token" };

				Assert.Null(FallbackUpdateSource.cyDN2KrDV7X());

				ApiResult result = ApiClient.Post2Api("/api/Auth/login", new LoginRequest());
				Assert.False(result.IsSuccess());
				Assert.Equal("refused by the stand-in service", result.GetError());
			}
		}

		[Fact]
		public void SignInStateIsSavedLoadedAndCarriedByWebCallsUntilSignOut()
		{
			LoginManager.Load();
			LoginManager.GetInstance().SetUser(new CurrentUserInfo { UserId = "7", UserName = "ann" });
			LoginManager.GetInstance().SetToken("token-7");
			LoginManager.SaveLoginState();
			LoginManager.GetInstance().SetUser(null);

			Assert.True(LoginManager.RefreshLogin());
			Assert.Equal("ann", LoginManager.GetInstance().GetCurrentUser().UserName);
			Assert.Equal("token-7", UserSession.Singleton.Token);
			Assert.Equal("7", UserSession.Singleton.CurrentUser.UserId);

			LoginManager.GetInstance().Logout();
			Assert.False(LoginManager.RefreshLogin());
			Assert.Null(UserSession.Singleton.Token);
		}
	}
}
