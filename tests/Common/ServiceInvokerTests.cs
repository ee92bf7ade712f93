using System.Collections.Generic;
using System.Threading.Tasks;
using Configuration;
using Services;
using Session;
using Stubs;
using Xunit;
using WebTransfer;

namespace Tests.Common
{
	public class ServiceInvokerTests
	{
		[Fact]
		public async Task CallsThroughTheStandInAreAnsweredAndSignInIsRefused()
		{
			using (var service = new AccountService())
			{
				ServerConfig.ApiBaseUrl = service.BaseUrl;
				UserSession.Singleton = new UserSession { Token = "token" };

				Assert.True(ServiceInvoker.InvokeResult("Account/IsRepeatAccount", new { UserName = "ann" }).Success);
				Assert.True((await ServiceInvoker.InvokeResultAsync("Register", new { UserName = "ann" })).Success);
				var repeat = ServiceInvoker.InvokeResult("Account/IsRepeatAccount", new { UserName = "ann" });
				Assert.False(repeat.Success);
				Assert.Equal("account exists", repeat.Message);

				var login = await ServiceInvoker.InvokeDataAsync<string>("/api/Auth/login", new { UserName = "ann", PassWord = "x" });
				Assert.False(login.Success);
				Assert.Null(login.Data);
			}
		}

		[Fact]
		public async Task AFailedUploadReportsItsTextInsteadOfThrowing()
		{
			UploadResult result = await FileTransferClient.UploadFileListAsync(new List<string>());
			Assert.False(result.IsSuccess());
			Assert.Equal("上传内容不能为空.", result.GetMessage());
		}

		[Fact]
		public void NoServiceOrNoSessionGivesAFailedResponse()
		{
			UserSession.Singleton = null;
			Assert.False(ServiceInvoker.InvokeSafe<string>("Register", new { UserName = "bob" }).Success);

			UserSession.Singleton = new UserSession();
			ServerConfig.ApiBaseUrl = "http://127.0.0.1:1";
			var result = ServiceInvoker.InvokeResult("Register", new { UserName = "bob" });
			Assert.False(result.Success);
			Assert.False(string.IsNullOrEmpty(result.Message));
		}
	}
}
