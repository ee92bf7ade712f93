/*
 * Carries an icon's data for JSON transfer: only IconPath and IconColor are serialized under
 * opt-in rules, and the other values are computed. IconType works out the icon's kind from those
 * two strings, and a path wins over a color. IsImageFile builds on IconType and rejects .cur
 * cursor files.
 */
using System;
using CyneBex.Common.Models;
using Newtonsoft.Json;

namespace IconTransferData
{
  /// <summary>
  /// 传递的图标的基础数据
  /// </summary>
  [JsonObject(MemberSerialization.OptIn)]
  public class IconItemInfo : JWYETeS3EOPSgNLmpor.IconBase
  {
    /// <summary>
    /// 图标路径
    /// </summary>
    [JsonProperty(PropertyName = "IconPath")]
    public string IconPath { get; set; }

    /// <summary>
    /// 字体颜色
    /// </summary>
    [JsonProperty(PropertyName = "IconColor")]
    public string IconColor { get; set; }

    /// <summary>
    /// 是否绑定图片
    /// </summary>
    public bool ImageBingding
    {
      get
      {
        return true;
      }
      // The assigned value is not stored, so the getter still returns true; setting only raises a
      // change notification for ImageBingding.
      set
      {
        OnPropertyChanged(nameof(ImageBingding));
      }
    }

    /// <summary>
    /// 激活特效
    /// </summary>
    public bool VipEffect { get; set; } = false;

    /// <summary>
    /// 判断图标路径是否有效
    /// </summary>
    /// <returns>true有效 false无效</returns>
    public bool IsImageFile()
    {
      var b = IconType == IconType.IconPath;
      if (b)
      {
        // GetExtension of "a.CUR" gives ".CUR", which is lowered to ".cur", so the result is
        // false; "a.png" stays true.
        b = !System.IO.Path.GetExtension(IconPath).ToLower().Equals(".cur");
      }
      return b;
    }

    /// <summary>
    /// 图标类型
    /// </summary>
    public IconType IconType
    {
      get
      {
        // For example, an empty path with color "#FF0000" gives Color, and setting both gives
        // IconPath.
        if (string.IsNullOrEmpty(IconPath) && string.IsNullOrEmpty(IconColor))
        {
          return IconType.None;
        }
        else if (!string.IsNullOrEmpty(IconPath))
        {
          return IconType.IconPath;
        }
        else
        {
          return IconType.Color;
        }
      }
    }

    /// <summary>
    /// 重写ToString
    /// </summary>
    /// <returns>Name属性的值</returns>
    public override string ToString()
    {
      return Name;
    }
  }
}
