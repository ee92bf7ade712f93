using System;
using Newtonsoft.Json;

/// <summary>
/// A machine the account is signed in on, as the account service lists it; Json holds the
/// machine's own details.
/// </summary>
public class MachineDto
{
    [JsonProperty(PropertyName = "Key")]
    private string key;

    [JsonProperty(PropertyName = "Name")]
    private string name;

    [JsonProperty(PropertyName = "Json")]
    private string json;

    [JsonProperty(PropertyName = "CreateTime")]
    private DateTime createTime;

    public string GetKey() => key;

    public void SetKey(string value) => key = value;

    public string GetName() => name;

    public string GetJson() => json;

    public DateTime GetCreateTime() => createTime;
}
