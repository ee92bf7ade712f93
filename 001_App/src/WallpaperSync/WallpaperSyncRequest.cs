/*
 * Describes a sync payload of wallpapers, deleted IDs, a screen index and playback selections, and
 * writes a fixed catalogue of built-in wallpapers to a JSON file in the data folder. GetStore
 * builds that catalogue and SubmitSyncRequest saves it; the request's own properties are not part
 * of that save.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using WallpaperViews;
using WallpaperModels;
using ScreenWallpaperData;

namespace WallpaperSync
{
    public class WallpaperSyncRequest
    {
        [JsonProperty("Data")]
        public List<DownloadableWallpaper> Data
        {
            get; set;
        }
        /// <summary>
        /// 删除的主题
        /// </summary>
        [JsonProperty("DeleteIDs")]
        public List<string> DeleteIDs
        {
            get; set;
        } = new List<string>();

        /// <summary>
        /// 启动时当前屏幕
        /// </summary>
        [JsonProperty("ScreentIndex")]
        public int ScreenIndex
        {
            get; set;
        } = 1;
        /// <summary>
        /// 最后一次提交时
        /// </summary>
        [JsonProperty("SelectedInfo")]
        public List<IPlaybackControl> SelectedInfo { get; set; } = new List<IPlaybackControl>();

        internal static void SubmitSyncRequest()
        {
            // The saved content is the list from GetStore, not this request. The path joins the
            // data folder string directly to the file name, so that string must already end in a
            // separator.
            FileStorage.SaveJson(GetStore(), AppPaths.GetDataPath() + "WallpaperSync.json", true);
        }

        private static List<WallpaperModels.WallpaperItem> GetStore()
        {
            List<WallpaperModels.WallpaperItem> list = new List<WallpaperModels.WallpaperItem>();
            string baseUrl = "https://api.wallpapers.example/colorsinwin/";
            list.Add(new WallpaperViews.DownloadableWallpaper() { Id = "e4dce15222fc4ee69a15d032fba9520e", Name = "畅然" });
            list.Add(new WallpaperViews.DownloadableWallpaper() { Id = "e371aa5985ba4020b88553ae66d5bf75", Name = "明媚" });
            list.Add(new WallpaperViews.DownloadableWallpaper() { Id = "cddaffd56bdb433293cd76c05ca2f125", Name = "北国的夜" });
            list.Add(new WallpaperViews.DownloadableWallpaper() { Id = "996bfac4a8b54a0d9b2586df565f4f09", Name = "库洛米的快乐星球", PreImageUrl = "/preview2.jpg" });
            list.Add(new WallpaperViews.DownloadableWallpaper() { Id = "5305907d0c26492dadf64d331ad49619", Name = "猎猎风" });
            list.Add(new WallpaperViews.DownloadableWallpaper() { Id = "9920534edf834bd5bc40bebdb2475554", PreImageUrl = "/preview2.jpg", Name = "宁静的夏滩" });
            list.Add(new WallpaperViews.DownloadableWallpaper() { Id = "f31f58c76a3642a092c9d411655ef49b", Name = "黑白很美" });
            // Entries start with only a path suffix, or none. The loop turns each into a full URL
            // of base, then Id, then suffix, with defaults of /preview.jpg and /wallpaper.jpg.
            // Example: the last entry gets base + its Id + /wallpaper.jpg, while the fourth entry
            // keeps /preview2.jpg for its preview.
            foreach (var theme in list)
            {
                theme.IsSystem = true;
                string preImage = theme.PreImageUrl;
                if (string.IsNullOrEmpty(preImage))
                {
                    preImage = "/preview.jpg";
                }
                string wallpaper = theme.WallpaperUrl;
                if (string.IsNullOrEmpty(wallpaper))
                {
                    wallpaper = "/wallpaper.jpg";
                }
                theme.WallpaperUrl = baseUrl + theme.Id + wallpaper;
                theme.PreImageUrl = baseUrl + theme.Id + preImage;
            }

            return list;
        }
    }
}
