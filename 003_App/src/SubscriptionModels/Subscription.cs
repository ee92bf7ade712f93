using System;

namespace SubscriptionModels
{
  /// <summary>
  /// 用户许可对象
  /// </summary>
  public class Subscription
  {
    /// <summary>
    /// 许可Id
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "Id")]
    public long Id { get; set; }

    /// <summary>
    /// 许可创建时间
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "CreateTime")]
    public DateTime CreateTime { get; set; }

    /// <summary>
    /// 许可启动时间
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "StartDate")]
    public DateTime StartDate { get; set; }

    /// <summary>
    /// 许可结束时间
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "EndDate")]
    public DateTime EndDate { get; set; }

    /// <summary>
    /// 许可是否可用
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "IsEnable")]
    public bool IsEnable { get; set; }

    /// <summary>
    /// 金额
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "Money")]
    public decimal Money { get; set; }

    /// <summary>
    /// 实付金额
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "PayMoney")]
    public decimal PayMoney { get; set; }

    /// <summary>
    /// 可用机器数量
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "MachineCount")]
    public int MachineCount { get; set; }
  }
}
