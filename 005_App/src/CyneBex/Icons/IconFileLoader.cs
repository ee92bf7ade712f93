namespace CyneBex.Icons
{
    /// <summary>
    /// An icon group that is read from a named source file.
    /// </summary>
    public class IconFileLoader : CacheWriter
    {
        private readonly string name;

        public IconFileLoader(string name)
        {
            this.name = name;
        }

        public string GetName() => name;

        public void ChangeExecutable(string path) => Load(path);
    }
}
