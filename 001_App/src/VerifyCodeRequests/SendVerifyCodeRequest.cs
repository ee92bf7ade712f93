using Newtonsoft.Json;

namespace VerifyCodeRequests
{
    /// <summary>
    /// Asks the account service to send a code to an e-mail address (target type 1) or a phone
    /// (target type 2); with a code set, it checks that code.
    /// </summary>
    public class SendVerifyCodeRequest
    {
        [JsonProperty(PropertyName = "Account")]
        private string target;

        [JsonProperty(PropertyName = "AccountType")]
        private int targetType;

        [JsonProperty(PropertyName = "IsLogin")]
        private bool isLogin;

        [JsonProperty(PropertyName = "IsRegister")]
        private bool isRegister;

        [JsonProperty(PropertyName = "CodeType")]
        private int codeType;

        [JsonProperty(PropertyName = "VerifyCode")]
        private string verifyCode;

        public void SetTarget(string value) => target = value;

        public void SetTargetType(int value) => targetType = value;

        public void SetIsLogin(bool value) => isLogin = value;

        public void SetIsRegister(bool value) => isRegister = value;

        public void SetCodeType(int value) => codeType = value;

        public void SetVerifyCode(string value) => verifyCode = value;

        public void SetAccount(string value) => SetTarget(value);

        public void SetAccountType(int value) => SetTargetType(value);

        public void SetCodeRecipient(string value) => SetTarget(value);

        public void DSmISm4paP(int value) => SetTargetType(value);

        public void af8IwRhDp1(bool value) => SetIsLogin(value);

        public void SetCodeKind(int value) => SetCodeType(value);

        public void SetCodeToCheck(string value) => SetVerifyCode(value);
    }
}
