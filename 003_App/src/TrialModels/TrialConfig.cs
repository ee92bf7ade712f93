using System;

namespace TrialModels
{
  /// <summary>
  /// 试用许可对象
  /// </summary>
  public class TrialConfig
  {
    /// <summary>
    /// 是否需要登录
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "NeedLogin")]
    public bool NeedLogin { get; set; }

    /// <summary>
    /// 点击登录跳转地址
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "LoginUrl")]
    public string LoginUrl { get; set; }

    /// <summary>
    /// 试用结束时间
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "TrialEndTime")]
    public DateTime TrialEndTime { get; set; }

    /// <summary>
    /// 试用开始时间
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "TrialStartTime")]
    public DateTime TrialStartTime { get; set; }

    /// <summary>
    /// 试用权限
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "TrialPermission")]
    public string TrialPermission { get; set; }

    /// <summary>
    /// 是否启用WebSocket
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "WebSocketEnable")]
    public bool WebSocketEnable { get; set; }
  }
}
