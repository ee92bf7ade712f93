namespace IconStorage
{
    /// <summary>
    /// An icon library entry made under a key.
    /// </summary>
    public class IconFile : IconItem
    {
        public IconFile(string name)
        {
            SetName(name);
        }
    }
}
