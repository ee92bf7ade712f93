namespace WallpaperCacheFiles
{
    public static class Constants
    {
        /// <summary>
        /// The preview picture the video page saves in a wallpaper's cache folder.
        /// </summary>
        public const string ImageFile = "preview.png";
    }
}
