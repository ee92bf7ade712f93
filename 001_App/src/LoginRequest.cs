using Newtonsoft.Json;

/// <summary>
/// The sign-in form sent to the account service.
/// </summary>
public class LoginRequest
{
    [JsonProperty(PropertyName = "UserName")]
    private string userName;

    [JsonProperty(PropertyName = "PassWord")]
    private string password;

    public void SetUserName(string value) => userName = value;

    public void SetPassword(string value) => password = value;
}
