namespace IconModels
{
    /// <summary>
    /// What an icon edit window hands back: the name, whether the icon is enabled, and the picked
    /// icon file (unset when no new icon was chosen).
    /// </summary>
    public class IconItem
    {
        public string Name { get; set; }

        public bool IsEnable { get; set; }

        public string IconPath { get; set; }
    }
}
