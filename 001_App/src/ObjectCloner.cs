using Newtonsoft.Json;

/// <summary>
/// Deep copies through JSON, so members marked JsonIgnore are not carried over.
/// </summary>
public static class ObjectCloner
{
    public static T Copy<T>(object source) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));

    public static object Copy(object source) => JsonConvert.DeserializeObject(JsonConvert.SerializeObject(source), source.GetType());
}
