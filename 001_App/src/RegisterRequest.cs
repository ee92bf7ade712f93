using Newtonsoft.Json;

/// <summary>
/// The registration form, also used to update the user's details.
/// </summary>
public class RegisterRequest
{
    [JsonProperty(PropertyName = "UserId")]
    private string userId;

    [JsonProperty(PropertyName = "UserName")]
    private string userName;

    [JsonProperty(PropertyName = "NickName")]
    private string nickName;

    [JsonProperty(PropertyName = "PassWord")]
    private string password;

    [JsonProperty(PropertyName = "TelPhone")]
    private string telPhone;

    [JsonProperty(PropertyName = "Email")]
    private string email;

    [JsonProperty(PropertyName = "Signature")]
    private string signature;

    [JsonProperty(PropertyName = "Channel")]
    private string channel;

    [JsonProperty(PropertyName = "Source")]
    private string source;

    [JsonProperty(PropertyName = "VerifyCode")]
    private string verifyCode;

    [JsonProperty(PropertyName = "PasswordToken")]
    private string passwordToken;

    public void SetUserId(string value) => userId = value;

    public void SetUserName(string value) => userName = value;

    public void SetNickName(string value) => nickName = value;

    public void SetPassword(string value) => password = value;

    public void SetTelPhone(string value) => telPhone = value;

    public void SetEmail(string value) => email = value;

    public void SetSignature(string value) => signature = value;

    public void SetChannel(string value) => channel = value;

    public void SetSource(string value) => source = value;

    public void SetVerifyCode(string value) => verifyCode = value;

    public void SetPasswordToken(string value) => passwordToken = value;
}
