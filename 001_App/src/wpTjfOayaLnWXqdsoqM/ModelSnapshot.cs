namespace wpTjfOayaLnWXqdsoqM
{
    /// <summary>
    /// A language choice of the settings: its title, its code and the resource dictionary file
    /// that holds its texts.
    /// </summary>
    public class ModelSnapshot
    {
        public string Title { get; set; }

        public string Values { get; set; }

        public string LanguHeader { get; set; }

        public string ResourceName { get; set; }

        public string Code => Values;
    }
}
