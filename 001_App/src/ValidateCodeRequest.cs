using Newtonsoft.Json;

/// <summary>
/// Checks the code sent to an e-mail address or phone and, when it is right, gives the user that
/// contact.
/// </summary>
public class ValidateCodeRequest
{
    [JsonProperty(PropertyName = "Account")]
    private string account;

    [JsonProperty(PropertyName = "AccountType")]
    private int accountType;

    [JsonProperty(PropertyName = "Code")]
    private string code;

    [JsonProperty(PropertyName = "UserId")]
    private string userId;

    public string GetAccount() => account;

    public void SetCode(string value) => code = value;

    public void SetUserId(string value) => userId = value;
}
