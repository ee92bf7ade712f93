using UserRequestContracts;
using Newtonsoft.Json;

namespace PasswordRequests
{
    /// <summary>
    /// Sets a user's new password; a change from the signed-in account also sends the old one.
    /// </summary>
    public class ResetPasswordRequest : IUserRequest
    {
        [JsonProperty(PropertyName = "UserId")]
        private string userId;

        [JsonProperty(PropertyName = "PassWord")]
        private string password;

        [JsonProperty(PropertyName = "OldPassWord")]
        private string oldPassword;

        public void SetPassword(string value) => password = value;

        public void SetOldPassword(string value) => oldPassword = value;

        void IUserRequest.OnInit(CurrentUserInfo info) => userId = info?.UserId;

        void IUserRequest.BkyIgNxTLt(string id) => userId = id;
    }
}
