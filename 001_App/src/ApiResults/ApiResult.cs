using ActivityRecords;

namespace ApiResults
{
    /// <summary>
    /// The account service's answer as the main program reads it: success, message and data.
    /// </summary>
    public class ApiResult : ActivityRecord
    {
        private readonly bool success;

        private readonly string message;

        private readonly string token;

        public ApiResult(bool success, string message, string data, string token)
        {
            this.success = success;
            this.message = message;
            this.token = token;
            SetData(data);
        }

        public bool IsSuccess() => success;

        public bool Success() => IsSuccess();

        public string GetMessage() => message;

        public string GetMsg() => GetMessage();

        public string GetError() => GetMessage();

        public string GetErrorMessage() => IsSuccess() ? null : GetMessage();

        public string GetToken() => token;
    }
}
