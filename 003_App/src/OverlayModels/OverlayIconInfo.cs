/*
 * Adds an overlay kind, stored in JSON, to a file item, and looks up its display name from that
 * kind on every read instead of storing it.
 */
using NnbOU4SwtAtAj2t4b8h;
using vcAvSBSm8FRwX95snFF;

namespace OverlayModels
{
  /// <summary>
  /// 叠加图标信息
  /// </summary>
  public class OverlayIconInfo : FileItem
  {
    /// <summary>
    /// 图标类型
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "OverlayIconType")]
    public OverlayIconKind OverlayIconType { get; set; }

    /// <summary>
    /// 叠加图标名称
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public string OverlayName
    {
      get
      {
        // Stays empty when the lookup finds no definition for the kind.
        string result = "";
        DvHhEsSfixewvWtwioC.OverlayDefinition overlayClass = LjDT98pmPB5E1wUCkup.OverlayLookup.GetOverlay(OverlayIconType);
        if (overlayClass != null)
        {
          result = overlayClass.OverlayName;
        }
        return result;
      }
    }
  }
}
