namespace EffectModels
{
    /// <summary>
    /// The icon made for one item: full path (title), file name (subtitle), icon index (sort
    /// order) and whether it lies beside the item (visible).
    /// </summary>
    public class EffectSettings
    {
        private string title;
        private string subtitle;
        private bool isVisible;
        private int sortOrder;

        public bool VipEffect { get; set; }

        public string GetTitle() => title;
        public void SetTitle(string value) => title = value;
        public string GetSubtitle() => subtitle;
        public void SetSubtitle(string value) => subtitle = value;
        public bool GetIsVisible() => isVisible;
        public void SetIsVisible(bool value) => isVisible = value;
        public int GetSortOrder() => sortOrder;
        public void SetSortOrder(int value) => sortOrder = value;
    }
}
