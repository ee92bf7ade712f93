using Newtonsoft.Json;

namespace ImageSourceModels
{
  /// <summary>
  /// 菜单选择路径信息
  /// </summary>
  [JsonObject(MemberSerialization.OptIn)]
  public class ImageSourceItem : IconFileSources.IconSourceBase
  {
    /// <summary>
    /// 原始图标
    /// </summary>
    [JsonProperty(PropertyName = "OriginalIcon")]
    public string OriginalIcon { get; set; }

    /// <summary>
    /// 特效
    /// </summary>
    [JsonProperty(PropertyName = "VipEffect")]
    public string VipEffect { get; set; }

    /// <summary>
    /// 重写ToString
    /// </summary>
    /// <returns>Path属性的值</returns>
    public override string ToString()
    {
      // The base Path is the display text for this item, so an item without a path shows as null
      // text.
      return Path;
    }
  }
}
