using System.Threading.Tasks;
using ApiResults;
using Newtonsoft.Json.Linq;
using Responses;
using Services;
using ServiceResponseCore;

/// <summary>
/// The main program's name for Common's web client (Services.ServiceInvoker): posts a model to a
/// method of the account service and hands back its answer, with the data as JSON text.
/// </summary>
public static class ApiClient
{
    public static ApiResult Post(string method, object model) => ToResult(ServiceInvoker.InvokeSafe<JToken>(method, model));

    public static ApiResult Post2Api(string method, object model) => Post(method, model);

    public static async Task<ApiResult> PostAsync(string method, object model) => ToResult(await ServiceInvoker.InvokeDataAsync<JToken>(method, model));

    /// <summary>
    /// A missing answer counts as a failure; a token, where the data holds one, comes with it.
    /// </summary>
    public static ApiResult ToResult(ResponseBase response)
    {
        JToken data = (response as DataResponse<JToken>)?.Data;
        return new ApiResult(response?.IsSuccess() == true, response?.GetMessage(), data?.ToString(), (data as JObject)?["Token"]?.ToString());
    }
}
