/*
 * Sends named API calls to a server and turns the replies into response objects. The public Invoke
 * methods first fill in client details on the model with Convert_ToApiModel. They then go through
 * Request or RequestAsync to PostRequest, which wraps the model in a RequestEnvelope, serializes
 * it, optionally encrypts it, posts it, and decrypts the reply. Any exception becomes a failed
 * response carrying the exception message, so callers get a result instead of an exception. The
 * Result variants store the reply's ServerTime in shared static state, and later envelopes send
 * that time back.
 */
using Microsoft.Win32;
using System;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;
using System.Web;
using Responses;
using ServiceResponseCore;
using RequestEnvelopes;
using ClientRequestModels;
using ClientInfoProviders;
using ClientMachineInfo;

namespace Services
{
	public class ServiceInvoker
	{
		static ServiceInvoker()
		{
		}

		/// <summary>
		/// When true, the serialized envelope is encrypted and wrapped before posting; the reply is
		/// decrypted either way.
		/// </summary>
		static bool encryptEnabled = true;

		/// <summary>
		/// Stays null until InvokeResult or InvokeResultAsync completes; one value is shared by
		/// every call.
		/// </summary>
		private static DateTime? ApiToLocalTime = null;

		private static T Request<T>(string method, object model)
		{
			// Errors from posting, decrypting or parsing propagate to the calling Invoke method's
			// catch.
			return JsonHelper.Deserialize<T>(PostRequest(method, model));
		}

		/// <summary>
		/// 请求服务器数据，失败不输出结果，有异常也正常返回
		/// </summary>
		/// <typeparam name="T">The type of the out.</typeparam>
		/// <param name="method">接口名</param>
		/// <param name="model">输入参数</param>
		/// <returns></returns>
		public static DataResponse<T> InvokeSafe<T>(string method, object model)
		{
			DataResponse<T> result = null;
			try
			{
				// Runs before serialization, so the posted data includes the filled client fields.
				Convert_ToApiModel(model);
				result = Request<DataResponse<T>>(method, model);
			}
			catch (Exception ex)
			{
				// Returns default(T) data with the failure flag and message instead of throwing.
				result = new DataResponse<T>(default(T), false, ex.Message);
			}
			return result;
		}

		/// <summary>
		/// 请求服务器数据，失败不输出结果，有异常也正常返回
		/// </summary>
		/// <param name="method">接口名</param>
		/// <param name="model">输入参数</param>
		/// <returns></returns>
		public static ResponseBase InvokeResult(string method, object model)
		{
			ResponseBase result = null;
			try
			{
				Convert_ToApiModel(model);
				result = Request<ResponseBase>(method, model);
				// A null reply makes this line throw, which the catch below reports as a failure.
				ApiToLocalTime = result.ServerTime;
			}
			catch (Exception ex)
			{
				result = new ResponseBase(false, ex.Message);
			}
			return result;
		}

		/// <summary>
		/// 异步请求服务器数据
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="method">接口名</param>
		/// <param name="model">输入参数</param>
		/// <returns></returns>
		private async static Task<T> RequestAsync<T>(string method, object model)
		{
			// Task.Run runs the blocking post off the caller's thread; its exceptions surface at
			// the await.
			var result = await Task.Run(() =>
			 {
				 return Request<T>(method, model);
			 });
			return result;
		}

		/// <summary>
		/// 异步请求服务器数据，失败不输出结果，有异常也正常返回
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="method">接口名</param>
		/// <param name="model">输入参数</param>
		/// <returns></returns>
		public async static Task<DataResponse<T>> InvokeDataAsync<T>(string method, object model)
		{
			DataResponse<T> response;
			try
			{

				Convert_ToApiModel(model);
				var result = await RequestAsync<DataResponse<T>>(method, model);
				response = result;
			}
			catch (Exception ex)
			{
				response = new DataResponse<T>(default(T), false, ex.Message);
			}
			return response;
		}

		/// <summary>
		/// 异步请求服务器数据，失败不输出结果，有异常也正常返回
		/// </summary>
		/// <param name="method">接口名</param>
		/// <param name="model">输入参数</param>
		/// <returns></returns>
		public async static Task<ResponseBase> InvokeResultAsync(string method, object model)
		{
			ResponseBase result;
			try
			{

				Convert_ToApiModel(model);
				var result2 = await RequestAsync<ResponseBase>(method, model);
				ApiToLocalTime = result2.ServerTime;
				result = result2;
			}
			catch (Exception ex)
			{
				result = new ResponseBase(false, ex.Message);
			}
			return result;
		}

		private static void Convert_ToApiModel(object a)
		{
			// Only ClientInfo models are changed; these fields overwrite caller values, except a
			// non-empty AppUserId, which is kept.
			if (a is ClientInfo modelAppEncrypt)
			{
				modelAppEncrypt.ClientVersion = "40828";
				modelAppEncrypt.OS = SystemInfoProvider.GetSystemInfo().OS;
				modelAppEncrypt.ComputerName = SystemInfoProvider.GetSystemInfo().ComputerName;
				modelAppEncrypt.SysMAC = SystemInfoProvider.GetSystemInfo().GetMacAddress();
				modelAppEncrypt.SysDeviceId = JsonHelper.Serialize(SystemInfoProvider.GetSystemInfo());
				// Yields null if settings lack a system setting or a selected language.
				modelAppEncrypt.Language = SettingsPersistence.SettingsStore.LoadSettings().SystemSetting?.SelectLanguageItem?.Name;
				if (string.IsNullOrEmpty(modelAppEncrypt.AppUserId))
				{
					modelAppEncrypt.AppUserId = Session.UserSession.Singleton?.CurrentUser?.UserId;
				}
			}
		}
		/// <summary>
		/// HTTPs post请求
		/// </summary>
		/// <param name="method">接口名</param>
		/// <param name="model">输入参数</param>
		/// <returns></returns>
		private static string PostRequest(string method, object model)
		{
			string text = null;
			RequestEnvelope request = new RequestEnvelope();
			request.Name = method;
			request.PostTime = DateTime.Now;
			request.TokenKey = Session.UserSession.Singleton.Token;
			request.Data = JsonHelper.Serialize(model);
			// ServerTime is only sent once a Result call has recorded one.
			if (ApiToLocalTime.HasValue)
			{
				request.ServerTime = ApiToLocalTime.Value;
			}
			try
			{
				string text2 = JsonHelper.Serialize(request);
				if (encryptEnabled)
				{
					// The ciphertext is serialized again inside EncryStr, so the body is still
					// JSON.
					text2 = JsonHelper.Serialize(new EncryStr<string>(Security.CryptoHelper.Encrypt(text2)));
				}
				// The method name travels inside the envelope, and the ApiName query value is left
				// empty.
				text = Network.HttpHelper.Post(Configuration.ServerConfig.ApiBaseUrl + "/Input/Api_PostInput?ApiName=", text2, null, 30000);
			}
			catch (WebException ex)
			{
				// The original exception is kept as the inner exception beneath a fixed message.
				throw new Exception($"请确保您已经在托盘处开启全局下单模式！", ex);
			}
			catch (Exception ex2)
			{
				// Other errors get the same message only when the socket connection was refused;
				// anything else is rethrown.
				if ((ex2.InnerException as System.Net.Sockets.SocketException)?.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionRefused)
				{
					throw new Exception($"请确保您已经在托盘处开启全局下单模式！", ex2);
				}
				throw ex2;
			}
			text = Security.CryptoHelper.Decrypt(text);
			return text;
		}
	}
}
