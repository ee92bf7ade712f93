namespace ImagePacks
{
    /// <summary>
    /// Icon references written "file|index" (as custom icons are stored): the file part is what the
    /// preview opens.
    /// </summary>
    public static class ImagePackLibUtils
    {
        public static bool isImagePackPath(string path) => path != null && path.Contains("|");

        public static string getImageFromImagePaths(string path) => path.Split('|')[0];
    }
}
