namespace App.Enums.Common
{
    /// <summary>
    /// Payment platform.
    /// </summary>
    public enum ScaleMode
    {
        None,
        zhifubao,
        weixin,
        other,
        recharge
    }
}
