namespace AccountModels
{
  /// <summary>
  /// 登录请求对象
  /// </summary>
  [Newtonsoft.Json.JsonObject]
  public class AccountCredential : AccountRequestModels.ModelBase
  {
    /// <summary>
    /// 账号
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "LoginName")]
    public string LoginName { get; set; }

    /// <summary>
    /// 密码
    /// </summary>
    [Newtonsoft.Json.JsonProperty(PropertyName = "PassWord")]
    public string PassWord { get; set; }
  }
}
