/*
 * Backs a wallpaper list view. It loads a saved configuration from disk, fetches a remote
 * wallpaper list, merges the two into Images, then downloads chosen wallpapers into a per-item
 * cache folder and tracks their progress. The constructor loads local data and restores saved
 * per-screen selections on its own thread. It then starts LoadAsync on the thread pool, which
 * fetches, merges, builds Images with a template entry and starts PrepareAsync to fetch previews
 * and save. The store field is the shared persisted state: Data mirrors Images minus the template,
 * SelectedInfo holds per-screen playback entries, and DeleteIDs records removed remote items.
 * Removals, finished downloads and selection changes end in SaveImages, which writes store back to
 * the configuration path.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ScreenWallpaperData;
using DisplayChangeTracking;

namespace WallpaperApp
{
    
    /// <summary>
    /// Only SelectScreenVisibility raises change notifications from its setter; after Images is
    /// replaced, LoadAsync raises one explicitly.
    /// </summary>
    public class WallpaperViewModel : ViewModelBase
    {
        /// <summary>
        /// Persisted configuration read in LoadLocalData. A missing file is replaced there by a new
        /// instance, so store is not null after construction. It is internal so SelectionContext
        /// can read its ScreenIndex.
        /// </summary>
        internal WallpaperSync.WallpaperSyncRequest store;
        
        /// <summary>
        /// Created first in the constructor, so the progress and completion handlers are attached
        /// before StartDownload can run.
        /// </summary>
        private Downloader downloader;
        
        /// <summary>
        /// Set only by RestoreWallpapers during construction.
        /// </summary>
        private WallpaperViews.DownloadableWallpaper selectedItem;
        
        /// <summary>
        /// Null until LoadAsync assigns it on the thread pool. The download handlers check for
        /// null, but SaveImages needs it to be set.
        /// </summary>
        private ObservableCollection<WallpaperViews.DownloadableWallpaper> images;
        
        private System.Windows.Input.ICommand itemClick;
        
        private System.Windows.Input.ICommand itemRemoveClick;
        
        private System.Windows.Input.ICommand itemAddClick;
        
        /// <summary>
        /// Collapsed unless more than one screen is attached.
        /// </summary>
        private System.Windows.Visibility selectScreenVisibility;
        /// <summary>
        /// Order matters here. The download handlers are wired first, then local data is loaded
        /// synchronously, which also restores per-screen wallpapers. The remote fetch and merge run
        /// last, on a thread-pool task.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WallpaperViewModel()
        {
            downloader = new Downloader();
            selectScreenVisibility = System.Windows.Visibility.Collapsed;
            
            LoadContext a = new LoadContext();
            a.viewModel = this;
            // Both handlers find their item by comparing WallpaperUrl with the request URL, so
            // items sharing a URL resolve to the first one in Images.
            downloader.SetProgressHandler(new DownloadProgressHandler(OnDownloadProgress));
            downloader.SetCompletedHandler(new DownloadCompletedHandler(OnDownloadCompleted));
            ItemRemoveClick = new RelayCommand<WallpaperViews.DownloadableWallpaper>(RemoveItem);
            // Later screen-count changes update SelectScreenVisibility through
            // OnScreenCountChanged.
            DisplayChangeNotifier.AddScreenCountChanged(OnScreenCountChanged);
            // Initial state: with one screen the selector stays Collapsed; with two or more it
            // becomes Visible.
            if (System.Linq.Enumerable.Count(System.Windows.Forms.Screen.AllScreens) > 1)
            {
                SelectScreenVisibility = System.Windows.Visibility.Visible;
            }
            
            // Fills store and restores per-screen wallpapers before the remote fetch begins.
            a.localData = LoadLocalData();
            // Images stays null until this task reaches LoadAsync's assignment.
            System.Threading.Tasks.Task.Run(new Action(a.LoadAsync));
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnScreenCountChanged(object a, ScreenCountEventArgs b)
        {
            // Example: a count of 2 shows the screen selector, and a count of 1 hides it again.
            bool c = b.GetScreenCount() > 1;
            SelectScreenVisibility = c ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }
        /// <summary>
        /// A click on an item that is downloading cancels the download and keeps the item. Any
        /// other click deletes the item from the list and from the saved data.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RemoveItem(WallpaperViews.DownloadableWallpaper a)
        {
            // An item counts as downloading while DownloadVisibility is Visible, the same flag
            // StartDownload uses as its guard.
            if (a.DownloadVisibility == System.Windows.Visibility.Visible)
            {
                // The cancel request carries only the URL, the same value the download handlers
                // use to match items.
                DownloadRequest c = new DownloadRequest();
                c.SetUrl(a.WallpaperUrl);
                DownloadRequest b = c;
                downloader.Cancel(b);
                // Resets the item to its not-downloaded look: cloud icon shown, progress 0, and no
                // status text or size. Nothing is saved in this branch.
                a.DownloadVisibility = System.Windows.Visibility.Collapsed;
                a.CloudDownVisibility = System.Windows.Visibility.Visible;
                a.DownProgress = 0;
                a.DownLoadInfo = null;
                a.FileSize = null;
            }
            else
            {
                // Only items with a WallpaperUrl are recorded in DeleteIDs. MergeData checks that
                // list so a later remote list does not bring the item back unless the item's
                // ForceAdd is set.
                Images.Remove(a);
                if (!string.IsNullOrEmpty(a.WallpaperUrl))
                {
                    store.DeleteIDs.Add(a.Id);
                }
                
                // store.Data is rebuilt from the shortened Images and written out.
                SaveImages();
            }
        }
        /// <summary>
        /// Combines local items a with remote items b. If both are null the result is null. A null
        /// or empty remote list returns a unchanged and unsorted. A null or empty local list
        /// converts every remote item and keeps those not marked RemoteDelete, with no DeleteIDs
        /// check and no sorting. Otherwise remote data updates matching local items, new remote
        /// items are added, and the whole result is ordered by CreateTime.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.IEnumerable<WallpaperViews.DownloadableWallpaper> MergeData(
            System.Collections.Generic.IEnumerable<WallpaperViews.DownloadableWallpaper> a,
            System.Collections.Generic.IEnumerable<WallpaperModels.WallpaperItem> b)
        {
            System.Collections.Generic.IEnumerable<WallpaperViews.DownloadableWallpaper> c = null;
            if (a == null && b == null)
            {
                return c;
            }
            if (b == null || System.Linq.Enumerable.Count(b) == 0)
            {
                c = a;
            }
            else if (a == null || System.Linq.Enumerable.Count(a) == 0)
            {
                c = System.Linq.Enumerable.Where(
                    JsonHelper.ConvertTo<System.Collections.Generic.List<WallpaperViews.DownloadableWallpaper>>(b),
                    Predicates.mergeFilter ?? (Predicates.mergeFilter = new System.Func<WallpaperViews.DownloadableWallpaper, bool>(Predicates.Instance.IsAvailableForMerge)));
            }
            else
            {
                System.Collections.Generic.List<WallpaperViews.DownloadableWallpaper> d = new System.Collections.Generic.List<WallpaperViews.DownloadableWallpaper>();
                foreach (WallpaperModels.WallpaperItem item in b)
                {
                    MergeContext h = new MergeContext();
                    h.item = item;
                    // Matching is by Id. The first local item with the same Id takes the remote
                    // name, RemoteDelete flag and both URLs, so a remote RemoteDelete drops it in
                    // the filter below.
                    WallpaperViews.DownloadableWallpaper i = System.Linq.Enumerable.FirstOrDefault(a, h.MatchesItem);
                    if (i != null)
                    {
                        i.Name = h.item.Name;
                        i.RemoteDelete = h.item.RemoteDelete;
                        i.PreImageUrl = h.item.PreImageUrl;
                        i.WallpaperUrl = h.item.WallpaperUrl;
                    }
                    else
                    {
                        // An unmatched remote item is added only if it is not marked RemoteDelete,
                        // and it is either absent from store.DeleteIDs or has ForceAdd set.
                        if (!h.item.RemoteDelete)
                        {
                            WallpaperSync.WallpaperSyncRequest x = store;
                            WallpaperViews.DownloadableWallpaper o;

                            bool by;

                            // With no store, or a store whose DeleteIDs is null, p has no value
                            // and by is false, so the item is treated as not deleted.
                            if (x == null)
                            {
                                by = false;
                            }
                            else
                            {
                                System.Nullable<bool> p = x.DeleteIDs?.Contains(h.item.Id);
                                bool r = true;

                                by = p.GetValueOrDefault() == r & p.HasValue;
                            }


                            // Example: if the user removed item X earlier, X is in DeleteIDs and
                            // is skipped. If the remote copy has ForceAdd true, X is converted and
                            // added again.
                            if (!by
                                || h.item.ForceAdd)
                            {
                                o = JsonHelper.ConvertTo<WallpaperViews.DownloadableWallpaper>(h.item);
                                d.Add(o);
                            }
                        }
                    }
                }
                // Local items stay unless RemoteDelete is set, including local items absent from
                // the remote list; new remote items follow them. OrderBy is stable, so items with
                // equal CreateTime keep this order. The result is a deferred query that runs again
                // on each enumeration.
                c = System.Linq.Enumerable.OrderBy(
                    System.Linq.Enumerable.Concat(
                        System.Linq.Enumerable.Where(a, Predicates.availableFilter ?? (Predicates.availableFilter = new System.Func<WallpaperViews.DownloadableWallpaper, bool>(Predicates.Instance.IsAvailable))),
                        d),
                    Predicates.createTimeSelector ?? (Predicates.createTimeSelector = new System.Func<WallpaperViews.DownloadableWallpaper, System.DateTime>(Predicates.Instance.GetCreateTime)));
            }
            return c;
        }
        /// <summary>
        /// Finds the item whose WallpaperUrl equals the finished request's URL. On success it
        /// records the saved file; on error it reports the error and shows its message. Completions
        /// for URLs no longer in Images, such as removed items, are ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDownloadCompleted(object a, CompletedEventArgs b)
        {
            FileContext c = new FileContext();
            // The request from the completion info supplies both the URL used for the lookup and
            // the save path recorded on success.
            c.fileInfo = b.GetInfo().GetRequest();
            ObservableCollection<WallpaperViews.DownloadableWallpaper> h = Images;
            WallpaperViews.DownloadableWallpaper i;
            if (h == null)
            {
                i = null;
            }
            else
            {
                i = System.Linq.Enumerable.FirstOrDefault(h, c.MatchesFileUrl);
            }
            WallpaperViews.DownloadableWallpaper d = i;
            if (d == null)
                return;
            
            bool e = b.Error != null;
            
            // On failure, DownProgress and WallpaperPath keep their previous values and nothing is
            // saved.
            if (e)
            {
                Diagnostics2.ErrorReporter.Report(b.Error, ResourceStrings.StringTable.GetString(26642));
                d.DownLoadInfo = b.Error.Message;
                d.DownloadVisibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                // 1 is the full value on the same 0 to 1 scale OnDownloadProgress uses.
                // WallpaperPath is then persisted, so PreparePreviews hides this item's cloud icon
                // on later loads.
                d.DownProgress = 1;
                d.WallpaperPath = c.fileInfo.GetSavePath();
                SaveImages();
                d.DownloadVisibility = System.Windows.Visibility.Collapsed;
            }
            // The cloud-download icon returns only after an error; a success hides it.
            d.CloudDownVisibility = e ? 
                System.Windows.Visibility.Visible : 
                System.Windows.Visibility.Collapsed;
        }
        /// <summary>
        /// Updates the item whose WallpaperUrl matches the request in the progress event. Progress
        /// events for URLs not in Images, or events arriving before Images exists, change nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDownloadProgress(object a, DownloadProgressEventArgs b)
        {
            ProgressContext c = new ProgressContext();
            c.arg = b;
            // Divides the percentage by 100, so 45 gives 0.45, matching the 1 set on completion.
            double d = c.arg.GetProgressPercentage() / 100d;
            ObservableCollection<WallpaperViews.DownloadableWallpaper> h = Images;
            WallpaperViews.DownloadableWallpaper i;
            if (h == null)
            {
                i = null;
            }
            else
            {
                i = System.Linq.Enumerable.FirstOrDefault(h, c.MatchesProgressUrl);
            }
            WallpaperViews.DownloadableWallpaper e = i;
            if (e != null)
            {
                // Clears earlier text, such as the starting message set by StartDownload or an old
                // error message.
                e.DownLoadInfo = null;
                e.DownProgress = d;
                // The size text is rebuilt from the total byte count on every progress event.
                e.FileSize = ByteFormatter.FormatSize((decimal)c.arg.GetTotalBytes(), 2);
            }
        }
        /// <summary>
        /// Starts downloading the item's WallpaperUrl into its cache folder and switches the item
        /// to its downloading look. A second call while the item is already downloading is ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartDownload(WallpaperViews.DownloadableWallpaper a)
        {
            if (a.DownloadVisibility == System.Windows.Visibility.Visible)
            {
                return;
            }
            
            a.DownLoadInfo = ResourceStrings.StringTable.GetString(26674);
            a.DownloadVisibility = System.Windows.Visibility.Visible;
            a.CloudDownVisibility = System.Windows.Visibility.Collapsed;
            string b = a.WallpaperUrl;
            // Example: Id "7" and a URL ending in "/img/sea.jpg" give WallpaperCacheDir\7\sea.jpg.
            // Preview images from PreparePreviews go into the same per-Id folder.
            string c = System.IO.Path.Combine(AppPaths.WallpaperCacheDir, a.Id, System.IO.Path.GetFileName(b));
            DownloadRequest e = new DownloadRequest();
            e.SetUrl(b);
            e.SetSavePath(c);
            DownloadRequest d = e;
            // Progress and completion come back through OnDownloadProgress and
            // OnDownloadCompleted, which find this item again by its URL.
            downloader.Start(d);
        }
        /// <summary>
        /// Fetches the remote list text from a first source and, if that gives an empty result,
        /// from a second. Both sources are built from string-table entries sharing the suffix b.
        /// Non-empty text is decoded with ArgumentEncoder, then deserialized from JSON. If both
        /// fetches give nothing, the result is null and MergeData keeps the local list as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.IEnumerable<WallpaperModels.WallpaperItem> LoadRemoteData()
        {
            System.Collections.Generic.List<WallpaperModels.WallpaperItem> a = null;
            string b = ResourceStrings.StringTable.GetString(26686);
            string c = FileHelper.DownloadString(ResourceStrings.StringTable.GetString(26738) + b);
            if (string.IsNullOrEmpty(c))
            {
                c = FileHelper.DownloadString(ResourceStrings.StringTable.GetString(26856) + b);
            }
            
            if (!string.IsNullOrEmpty(c))
            {
                c = ArgumentEncoder.Decode(c);
                a = JsonHelper.Deserialize<System.Collections.Generic.List<WallpaperModels.WallpaperItem>>(c);
            }
            return a;
        }
        /// <summary>
        /// Removes the saved selection that has the same screen index as a; matching is by screen,
        /// not by wallpaper. If SelectedInfo is null or no entry matches, nothing is removed or
        /// saved.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveWallpaperInfo(IPlaybackControl a)
        {
            InfoContext b = new InfoContext();
            b.info = a;
            System.Collections.Generic.List<IPlaybackControl> d = store.SelectedInfo;
            IPlaybackControl e;
            if (d == null)
            {
                e = null;
            }
            else
            {
                e = System.Linq.Enumerable.FirstOrDefault(d, b.MatchesInfoId);
            }
            IPlaybackControl c = e;
            if (c != null)
            {
                store.SelectedInfo.Remove(c);
                SaveImages();
            }
        }
        /// <summary>
        /// Keeps one entry per screen when adding: any existing entry for a's screen index is
        /// removed before the JsonHelper.ConvertTo result is added. The screen is also stored as
        /// store.ScreenIndex, which RestoreWallpapers uses to choose SelectedItem on the next
        /// start. This requires store.SelectedInfo to be non-null, because FirstOrDefault throws
        /// ArgumentNullException on a null source.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddOrReplaceWallpaperInfo(IPlaybackControl a)
        {
            WallpaperContext b = new WallpaperContext();
            b.wallpaperInfo = a;
            store.ScreenIndex = b.wallpaperInfo.GetScreenIndex();
            IPlaybackControl c = System.Linq.Enumerable.FirstOrDefault(
                store.SelectedInfo,
                b.MatchesWallpaperId);
            if (c != null)
            {
                store.SelectedInfo.Remove(c);
            }
            
            IPlaybackControl d =
                JsonHelper.ConvertTo<IPlaybackControl>(b.wallpaperInfo);
            store.SelectedInfo.Add(d);
            SaveImages();
        }
        /// <summary>
        /// Returns the saved item list, or null when there is none, and leaves store non-null. It
        /// also restores per-screen wallpapers during construction, before Images exists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.IEnumerable<WallpaperViews.DownloadableWallpaper> LoadLocalData()
        {
            store = FileStorage.Load<WallpaperSync.WallpaperSyncRequest>(
                AppPaths.GetWallpaperConfigPath(), 
                true);
            System.Collections.Generic.IEnumerable<WallpaperViews.DownloadableWallpaper> a = null;
            // When FileStorage.Load yields null, a fresh request replaces it, so later code can
            // use store without a null check.
            if (store != null)
            {
                a = store.Data;
            }
            else
            {
                store = new WallpaperSync.WallpaperSyncRequest();
            }
            
            RestoreWallpapers();
            return a;
        }
        /// <summary>
        /// Replays each saved per-screen selection through SetWallpaper, then picks SelectedItem
        /// for the screen recorded in store.ScreenIndex. If SelectedInfo is null it returns at
        /// once, and SelectedItem stays null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RestoreWallpapers()
        {
            SelectionContext a = new SelectionContext();
            a.owner = this;
            System.Collections.Generic.List<IPlaybackControl> b = store.SelectedInfo;
            if (b == null)
                return;
            
            int c = System.Linq.Enumerable.Count(System.Windows.Forms.Screen.AllScreens);
            foreach (IPlaybackControl w in b)
            {
                // Each entry is converted to a PlaybackState and marked Playing. It is restored
                // only when its screen index is not greater than the current screen count c.
                PlaybackState e = JsonHelper.ConvertTo<PlaybackState>(w);
                int r = ((IPlaybackControl) e).GetScreenIndex();
                bool k = r <= c;
                if (k)
                {
                    e.SetStatus(WallpaperStatus.Playing);
                    SetWallpaper(e, true);
                }
            }
            SelectionContext h = a;
            System.Collections.Generic.List<IPlaybackControl> i = store.SelectedInfo;
            IPlaybackControl o;
            if (i == null)
            {
                o = null;
            }
            else
            {
                // Finds the entry for store.ScreenIndex. MatchesSelectedItem then needs
                // currentSelect, so the assignment below must come before the second lookup.
                o = System.Linq.Enumerable.FirstOrDefault(i, a.MatchesSelectedInfo);
            }
            h.currentSelect = o;
            WallpaperSync.WallpaperSyncRequest r2 = store;
            WallpaperViews.DownloadableWallpaper v;
            if (r2 == null)
            {
                v = null;
            }
            else
            {
                System.Collections.Generic.List<WallpaperViews.DownloadableWallpaper> t = r2.Data;
                if (t == null)
                {
                    v = null;
                }
                else
                {
                    // Searches store.Data, not Images, because Images is still null at this point
                    // in construction.
                    v = System.Linq.Enumerable.FirstOrDefault(t, a.MatchesSelectedItem);
                }
            }
            
            SelectedItem = v;
            if (SelectedItem != null)
            {
                // The found item is flagged Selected here. With no matching entry or wallpaper,
                // SelectedItem stays null.
                SelectedItem.Selected = true;
            }
        }
        
        /// <summary>
        /// Exposes the item chosen by RestoreWallpapers. The private setter raises no change
        /// notification.
        /// </summary>
        public WallpaperViews.DownloadableWallpaper SelectedItem
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return selectedItem;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                selectedItem = value;
            }
        }
        /// <summary>
        /// Rebuilds store.Data from Images minus the template entry, then writes the whole store,
        /// including SelectedInfo and DeleteIDs. Images must be set, since Enumerable.Where throws
        /// ArgumentNullException on a null source.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SaveImages()
        {
            
            System.Collections.Generic.IEnumerable<WallpaperViews.DownloadableWallpaper> a = System.Linq.Enumerable.Where(
                Images,
                Predicates.notTemplateFilter ?? (Predicates.notTemplateFilter = new System.Func<WallpaperViews.DownloadableWallpaper, bool>(Predicates.Instance.IsNotTemplate)));
            store.Data = new System.Collections.Generic.List<WallpaperViews.DownloadableWallpaper>(a);
            FileStorage.Save(
                store,
                AppPaths.GetWallpaperConfigPath(),
                true);
        }
        /// <summary>
        /// Runs on the thread pool after Images is built. Each item shows the cloud icon only if
        /// WallpaperPath is empty. An item with a preview URL but no PreImagePath has its preview
        /// downloaded into its cache folder. Items are handled in sequence, and PreImagePath is set
        /// after each DownloadFile call, so the save that follows skips these items on later loads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PreparePreviews(System.Collections.Generic.IEnumerable<WallpaperViews.DownloadableWallpaper> a)
        {
            if (a == null)
                return;
            
            foreach (WallpaperViews.DownloadableWallpaper c in a)
            {
                c.CloudDownVisibility = 
                    string.IsNullOrEmpty(c.WallpaperPath) ? 
                    System.Windows.Visibility.Visible
                    : System.Windows.Visibility.Collapsed;
                if (!string.IsNullOrEmpty(c.PreImageUrl)
                    && string.IsNullOrEmpty(c.PreImagePath))
                {
                    string d = 
                        System.IO.Path.Combine(
                            AppPaths.WallpaperCacheDir, 
                            c.Id,
                            System.IO.Path.GetFileName(c.PreImageUrl));
                    FileHelper.DownloadFile(c.PreImageUrl, d);
                    c.PreImagePath = d;
                }
            }
        }
        
        /// <summary>
        /// The setter raises no change notification; LoadAsync announces the new collection itself.
        /// </summary>
        public ObservableCollection<WallpaperViews.DownloadableWallpaper> Images
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return images;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                images = value;
            }
        }
        
        public System.Windows.Input.ICommand ItemClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return itemClick;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                itemClick = value;
            }
        }
        
        public System.Windows.Input.ICommand ItemRemoveClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return itemRemoveClick;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                itemRemoveClick = value;
            }
        }
        
        public System.Windows.Input.ICommand ItemAddClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return itemAddClick;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                itemAddClick = value;
            }
        }
        
        /// <summary>
        /// This setter raises PropertyChanged, so screen-count events reach the view.
        /// </summary>
        public System.Windows.Visibility SelectScreenVisibility
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return selectScreenVisibility;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                selectScreenVisibility = value;
                base.RaisePropertyChanged(ResourceStrings.StringTable.GetString(26950));
            }
        }
        /// <summary>
        /// Serializes a to JSON, encodes it with ArgumentEncoder, and passes it on in one of two
        /// ways. If FileCheck.IsRunning reports true for a string-table name followed by a's screen
        /// index, the encoded value goes to ConfigStore and nothing is launched. Otherwise, when b
        /// is true and the executable named by a string-table entry exists in the app base
        /// directory, ElevatedLauncher starts it with the encoded value. In every other case
        /// nothing happens.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetWallpaper(PlaybackState a, bool b = true)
        {
            string c = ResourceStrings.StringTable.GetString(26998);
            string d = JsonHelper.Serialize((object)a);
            d = ArgumentEncoder.Encode(d);
            if (FileCheck.IsRunning(ResourceStrings.StringTable.GetString(27048) + ((IPlaybackControl)a).GetScreenIndex().ToString()))
            {
                ConfigStore.SetValue(ResourceStrings.StringTable.GetString(27096), d);
                return;
            }
            if (b)
            {
                string h = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, c);
                if (System.IO.File.Exists(h))
                {
                    ElevatedLauncher.Start(h, d, false);
                }
            }
        }
        
        /// <summary>
        /// Carries the local data and the view model into the thread-pool work the constructor
        /// starts.
        /// </summary>
        private sealed class LoadContext
        {
            public System.Collections.Generic.IEnumerable<WallpaperViews.DownloadableWallpaper> localData;
            
            public WallpaperViewModel viewModel;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public LoadContext()
            {
            }
            /// <summary>
            /// Fetches remote data, merges it with the local list, builds Images with one template
            /// entry, announces the change, then starts preview preparation.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void LoadAsync()
            {
                PrepareContext a = new PrepareContext();
                a.parent = this;
                // The network fetch runs here on the thread pool, not on the constructing thread.
                System.Collections.Generic.IEnumerable<WallpaperModels.WallpaperItem> b = viewModel.LoadRemoteData();
                a.data = viewModel.MergeData(localData, b);
                // A null merge result becomes an empty collection, so Images is not null after
                // this line.
                viewModel.Images = new ObservableCollection<WallpaperViews.DownloadableWallpaper>(a.data ?? System.Linq.Enumerable.Empty<WallpaperViews.DownloadableWallpaper>());
                int c = System.Linq.Enumerable.Count(viewModel.Images);
                // The template entry goes at index min(count, 2): with 5 items it is at index 2,
                // with 1 item at index 1, with none at index 0. IsTemplate marks it, so SaveImages
                // never persists it.
                if (c > 2)
                {
                    c = 2;
                }
                
                viewModel.Images.Insert(
                    c,
                    new WallpaperViews.DownloadableWallpaper()
                    {
                        IsTemplate = true
                    });
                viewModel.RaisePropertyChanged<ObservableCollection<WallpaperViews.DownloadableWallpaper>>(() => viewModel.Images);
                // Preview preparation and saving run on a further task, after Images has been
                // announced.
                System.Threading.Tasks.Task.Run(new Action(a.PrepareAsync));
            }
        }
        
        /// <summary>
        /// Holds the merged sequence and the LoadContext that leads back to the view model.
        /// </summary>
        private sealed class PrepareContext
        {
            public System.Collections.Generic.IEnumerable<WallpaperViews.DownloadableWallpaper> data;
            
            public LoadContext parent;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PrepareContext()
            {
            }
            /// <summary>
            /// Works on the merged sequence rather than Images, so the template entry is not
            /// touched. The save afterwards records any new PreImagePath values.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void PrepareAsync()
            {
                parent.viewModel.PreparePreviews(data);
                parent.viewModel.SaveImages();
            }
        }
        
        /// <summary>
        /// Holds one remote item so MatchesItem can find the local item with the same Id.
        /// </summary>
        private sealed class MergeContext
        {
            public WallpaperModels.WallpaperItem item;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public MergeContext()
            {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool MatchesItem(WallpaperViews.DownloadableWallpaper a)
            {
                return a.Id == item.Id;
            }
        }
        
        /// <summary>
        /// Holds the filter and key functions used by MergeData and SaveImages. Each delegate is
        /// created on first use and cached in a static field, with the single Instance as its
        /// target.
        /// </summary>
        [System.Serializable]
        private sealed class Predicates
        {
            
            public static readonly Predicates Instance;
            
            public static System.Func<WallpaperViews.DownloadableWallpaper, bool> mergeFilter;
            
            public static System.Func<WallpaperViews.DownloadableWallpaper, bool> availableFilter;
            
            public static System.Func<WallpaperViews.DownloadableWallpaper, System.DateTime> createTimeSelector;
            
            public static System.Func<WallpaperViews.DownloadableWallpaper, bool> notTemplateFilter;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            
            static Predicates()
            {
                Instance = new Predicates();
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public Predicates()
            {
            }
            /// <summary>
            /// IsAvailableForMerge and IsAvailable both keep the items whose RemoteDelete flag is
            /// false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool IsAvailableForMerge(WallpaperViews.DownloadableWallpaper item)
            {
                return !item.RemoteDelete;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool IsAvailable(WallpaperViews.DownloadableWallpaper item)
            {
                return !item.RemoteDelete;
            }
            /// <summary>
            /// Sort key for the merged list; OrderBy puts earlier CreateTime values first.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal System.DateTime GetCreateTime(WallpaperViews.DownloadableWallpaper item)
            {
                return item.CreateTime;
            }
            /// <summary>
            /// Excludes the placeholder inserted by LoadAsync from persisted data.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool IsNotTemplate(WallpaperViews.DownloadableWallpaper item)
            {
                return !item.IsTemplate;
            }
        }
        
        /// <summary>
        /// Holds the finished download request. MatchesFileUrl compares its URL with each item's
        /// WallpaperUrl as an exact string match.
        /// </summary>
        private sealed class FileContext
        {
            public DownloadRequest fileInfo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public FileContext()
            {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool MatchesFileUrl(WallpaperViews.DownloadableWallpaper item)
            {
                return item.WallpaperUrl == fileInfo.GetUrl();
            }
        }
        
        /// <summary>
        /// Holds the progress event. MatchesProgressUrl compares the event request's URL with each
        /// item's WallpaperUrl as an exact string match.
        /// </summary>
        private sealed class ProgressContext
        {
            public DownloadProgressEventArgs arg;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ProgressContext()
            {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool MatchesProgressUrl(WallpaperViews.DownloadableWallpaper item)
            {
                return item.WallpaperUrl == arg.GetRequest().GetUrl();
            }
        }
        
        /// <summary>
        /// MatchesInfoId compares screen indexes, so RemoveWallpaperInfo removes whichever entry is
        /// on a's screen.
        /// </summary>
        private sealed class InfoContext
        {
            public IPlaybackControl info;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public InfoContext()
            {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool MatchesInfoId(IPlaybackControl item)
            {
                return info.GetScreenIndex() == item.GetScreenIndex();
            }
        }
        
        /// <summary>
        /// MatchesWallpaperId also compares screen indexes, which is what keeps
        /// AddOrReplaceWallpaperInfo to one entry per screen.
        /// </summary>
        private sealed class WallpaperContext
        {
            public IPlaybackControl wallpaperInfo;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public WallpaperContext()
            {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool MatchesWallpaperId(IPlaybackControl item)
            {
                return item.GetScreenIndex() == wallpaperInfo.GetScreenIndex();
            }
        }
        
        /// <summary>
        /// Used by RestoreWallpapers in two steps: MatchesSelectedInfo finds the entry for
        /// store.ScreenIndex, then MatchesSelectedItem compares item Ids with currentSelect's
        /// wallpaper id.
        /// </summary>
        private sealed class SelectionContext
        {
            public WallpaperViewModel owner;
            public IPlaybackControl currentSelect;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SelectionContext()
            {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool MatchesSelectedInfo(IPlaybackControl item)
            {
                return item.GetScreenIndex() == owner.store.ScreenIndex;
            }
            /// <summary>
            /// When currentSelect is null, the comparison is against null, so only an item whose Id
            /// is null would match.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool MatchesSelectedItem(WallpaperViews.DownloadableWallpaper item)
            {
                return item.Id == currentSelect?.GetWallpaperId();
            }
        }
    }
}
