using System.Threading.Tasks;
using Arxsl7VktFMOJJxrHwN;

namespace Iuo3bTVQLYwkfWxLOlN
{
    public static class ApiClient
    {
        public static Task<ApiResult> sGMgpOSTTs(string method, object model) => global::ApiClient.PostAsync(method, model);
    }
}
