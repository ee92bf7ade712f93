using System.Collections.Generic;
using CyneBex.Common.Models;
using Newtonsoft.Json;

/// <summary>
/// One stored menu entry or style (and, through Children, its group): what the menu and style
/// JSON files hold.
/// </summary>
public class IconSource
{
    [JsonProperty("Id")]
    private int id;

    [JsonProperty("Index")]
    private int index;

    [JsonProperty("Name")]
    private string name;

    [JsonProperty("Text")]
    private string text;

    [JsonProperty("IconPath")]
    private string iconPath;

    [JsonProperty("IconColor")]
    private string iconColor;

    [JsonProperty("IsEnable")]
    private bool isEnable = true;

    [JsonProperty("ActionType")]
    private int actionType;

    [JsonProperty("GroupStyleType")]
    private FlagSet groupStyleType;

    [JsonProperty("Children")]
    private List<IconSource> children;

    public int GetId() => id;
    public void SetId(int value) => id = value;
    public int GetIndex() => index;
    public void SetIndex(int value) => index = value;
    public string GetName() => name;
    public void SetName(string value) => name = value;
    public string GetText() => text;
    public void SetText(string value) => text = value;
    public string GetIconPath() => iconPath;
    public void SetIconPath(string value) => iconPath = value;
    public string GetIconColor() => iconColor;
    public void SetIconColor(string value) => iconColor = value;
    public bool GetIsEnable() => isEnable;
    public void SetIsEnable(bool value) => isEnable = value;
    public int GetActionType() => actionType;
    public FlagSet GetGroupStyleType() => groupStyleType;
    public void SetGroupStyleType(FlagSet value) => groupStyleType = value;
    public List<IconSource> GetChildren() => children;
    public void SetChildren(List<IconSource> value) => children = value;
}
