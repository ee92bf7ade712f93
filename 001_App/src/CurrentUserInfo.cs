using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The signed-in user as the account service returns it.
/// </summary>
public class CurrentUserInfo
{
    [JsonProperty(PropertyName = "UserId")]
    public string UserId { get; set; }

    [JsonProperty(PropertyName = "UserName")]
    public string UserName { get; set; }

    [JsonProperty(PropertyName = "NickName")]
    public string NickName { get; set; }

    [JsonProperty(PropertyName = "Email")]
    public string Email { get; set; }

    [JsonProperty(PropertyName = "TelPhone")]
    public string TelPhone { get; set; }

    [JsonProperty(PropertyName = "AvatarUrl")]
    public string AvatarUrl { get; set; }

    [JsonProperty(PropertyName = "Signature")]
    public string Signature { get; set; }

    [JsonProperty(PropertyName = "Machines")]
    public List<MachineDto> Machines { get; set; }

    public string GetId() => UserId;

    public string GetName() => UserName;
}
