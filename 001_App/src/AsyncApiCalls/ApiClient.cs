using System.Threading.Tasks;
using ApiResults;

namespace AsyncApiCalls
{
    public static class ApiClient
    {
        public static Task<ApiResult> PostAsync(string method, object model) => global::ApiClient.PostAsync(method, model);
    }
}
