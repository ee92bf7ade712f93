/*
 * Keeps in-memory copies of the file, folder, drive and overlay records and turns them into
 * browsable categories and listings of shell items. A static constructor loads every record list,
 * then subscribes to each store's change event; each event replaces one list and calls
 * RefreshActiveItems, which drops the category cache and redraws registered nodes. GetCachedItems
 * builds category nodes lazily from BuildCategories and keeps them until a change or the folder
 * watcher clears them. BuildListing and GetListingForMode pick a listing builder by category id or
 * mode, and each builder maps record paths to DirectoryNode or FileItem entries.
 */
using CyneBex.Common;
using CyneBex.Common.Managers;
using FileExplorer.Nodes;
using ShellIntegration;
using ShellItems;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class CacheService
{
    /// <summary>
    /// Each of these four lists is replaced as a whole by LoadRecords or a store change event,
    /// never edited in place, and any of them may be null when loading failed.
    /// </summary>
    static List<FileRecord> fileRecords;
    static List<FolderRecord> folderRecords;
    static List<DriveRecord> driveRecords;
    static List<OverlayRecord> overlays;

    /// <summary>
    /// Created once by the static constructor; all state is static, so Singleton carries no data of
    /// its own.
    /// </summary>
    static CacheService instance;

    /// <summary>
    /// Null means the category nodes must be rebuilt on the next GetCachedItems call.
    /// </summary>
    static IEnumerable<FolderItemNode> cachedItems;
    /// <summary>
    /// One shared list that BuildTopListing clears and refills, so a list it returned earlier
    /// changes on the next call.
    /// </summary>
    static List<ShellExtension2> topItems;

    internal static List<FolderItemNode> activeItems;


    public static CacheService Singleton
    {
        get
        {
            return instance;
        }
    }


    static CacheService()
    {

        instance = new CacheService();

        cachedItems = null;
        topItems = new List<ShellExtension2>();
        activeItems = new List<FolderItemNode>();

        // Loads every list before the change handlers are attached, so the builders have data from
        // the first call.
        LoadRecords(-1);

        DriveRecordStore.GetInstance().DriveRecordChange += (item) => { driveRecords = item; RefreshActiveItems(); };
        FolderRecordStore.GetInstance().FolderRecordChange += (item) => { folderRecords = item; RefreshActiveItems(); };
        IconCatalog.GetInstance().FileRecordChange += (item) => { fileRecords = item; RefreshActiveItems(); };
        OverlayStore.GetInstance().OverlayRecordChange += (item) => { overlays = item; RefreshActiveItems(); };

        // The callback clears the search-folder icons and the category cache, so the next
        // GetCachedItems call rebuilds them.
        new ChangeDebouncer((o, e) => { ResetLoadedIcons(); }, 5)
            .Subscribe(ItemFactory.GetFolderPath(), ResourceStrings.StringLookup.GetString(40514));


    }

    static void ResetLoadedIcons()
    {
        ShellItemIcons.ShellIcon.ClearSearchFolderPathIcons();
        cachedItems = null;
    }

    /// <summary>
    /// -1 loads all five lists, 1 and 3 both reload file records, 2 loads folders and 4 loads
    /// overlays; drive records load only on -1. On an exception, lists assigned before it keep
    /// their new values and the rest keep their old ones.
    /// </summary>
    internal static void LoadRecords(int target)
    {
        try
        {
            if (target == 1 || target == -1)
            { fileRecords = IconCatalog.GetFileRecord(); }

            if (target == 2 || target == -1)
            { folderRecords = FolderRecordStore.GetFolderRecords(); }

            if (target == 3 || target == -1)
            { fileRecords = IconCatalog.GetFileRecord(); }

            if (target == 4 || target == -1)
            { overlays = OverlayStore.GetAllOverlays(); }

            if (target == -1)
            { driveRecords = DriveRecordStore.GetDriveRecords(); }
        }
        catch (Exception e)
        {
            ErrorLogger.SaveError(e, ResourceStrings.StringLookup.GetString(40544));
        }
    }

    internal static IEnumerable<FolderItemNode> GetCachedItems()
    {
        // A cached result is returned as is, even if records changed without raising an event.
        if (cachedItems != null)
        { return cachedItems; }


        try
        {
            ItemNode root = BuildCategories();
            var temp = new List<FolderItemNode>();
            foreach (ItemNode item in root.GetChildren())
            {
                if (item.IconActive())
                {
                    var node = new FolderItemNode(item);
                    temp.Add(node);
                }
            }

            // Assigned only after the loop completes, so a failure leaves the cache null, this
            // call returns null and the next call tries again.
            cachedItems = temp;

        }
        catch (Exception e)
        {
            ErrorLogger.SaveError(e, ResourceStrings.StringLookup.GetString(40586));
        }

        return cachedItems;

    }

    internal static FolderItemNode FindCachedItem(int id)
    {
        if (GetCachedItems() == null)
        { return null; }


        // Null entries are skipped by the null-conditional check, and the first node whose folder
        // id matches wins.
        var target = cachedItems.FirstOrDefault(a => (a?.ShellFolder.GetId() == id));

        if (target != null)
        {
            // Hands back a new node built on the matched folder rather than the cached instance,
            // so callers cannot alter the cache's entries.
            return new FolderItemNode(target.ShellFolder);
        }
        return target;
    }

    /// <summary>
    /// The categories with the ids BuildListing reads: 1 the recent records, 2 the overlays, then
    /// one per colour the file, folder and drive records use, and one per icon of those without one.
    /// </summary>
    internal static ItemNode BuildCategories()
    {
        var root = new ItemNode();
        root.GetChildren().Add(Category(1, "Recent", null, null));
        root.GetChildren().Add(Category(2, "Overlays", null, null));
        // MergeRecords yields null when all three lists are null, and that becomes an empty
        // sequence. The Cast assumes every merged record is also an IStyledRecord.
        var records = MergeRecords(MergeRecords(fileRecords, folderRecords), driveRecords)?.Cast<IStyledRecord>() ?? Enumerable.Empty<IStyledRecord>();
        foreach (var color in records.Select(a => a.GetColor()).Where(a => !string.IsNullOrEmpty(a)).Distinct())
        {
            // Ids follow list position: with colours "red" and "blue", they get ids 3 and 4, and
            // the first icon category then gets 5. Distinct compares names with case, so "Red" and
            // "red" make two categories.
            root.GetChildren().Add(Category(root.GetChildren().Count + 1, color, color, null));
        }
        foreach (var icon in records.Where(a => string.IsNullOrEmpty(a.GetColor())).Select(a => a.GetIconPath()).Where(a => !string.IsNullOrEmpty(a)).Distinct())
        {
            // Only records without a colour supply icons; "C:\icons\star.ico" gives a category
            // named "star".
            root.GetChildren().Add(Category(root.GetChildren().Count + 1, Path.GetFileNameWithoutExtension(icon), null, icon));
        }
        return root;
    }

    static ItemNode Category(int id, string name, string color, string iconPath)
    {
        var node = new ItemNode();
        node.SetId(id);
        node.SetName(name);
        node.SetColor(color);
        node.SetIconPath(iconPath);
        return node;
    }

    internal static IEnumerable<ShellExtension2> BuildListing(ItemNode colorData)
    {
        // Any id other than 1 or 2 is treated as a colour or icon category.
        if (colorData.GetId() == 1)
        {
            return BuildTopListing();
        }
        else if (colorData.GetId() == 2)
        {
            return BuildFilteredListing();
        }
        else
        {
            return BuildStyledListing(colorData);
        }
    }

    internal static IEnumerable<ShellExtension2> BuildFilteredListing(bool refresh = false, string folderType = null)
    {

        // Stays null when overlays is null, so callers can get null rather than an empty list.
        List<ShellExtension2> temp = null;

        try
        {
            if (refresh)
            { LoadRecords(4); }

            if (overlays != null)
            {
                temp = new List<ShellExtension2>();
                foreach (var item in overlays)
                {
                    if (folderType != null)
                    {
                        // The filter compares the category's text form; GetListingForMode passes a
                        // node id, so id 3 matches categories whose ToString is "3".
                        if (item.GetCategory().ToString() != folderType) { continue; }
                    }

                    // Paths that are not existing directories, including ones that no longer
                    // exist, become FileItem entries.
                    if (Directory.Exists(item.GetPath()))
                    {
                        var z = new DirectoryNode(item.GetPath());
                        temp.Add(z);
                    }
                    else
                    {
                        var z = new FileItem(item.GetPath());
                        temp.Add(z);
                    }

                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger.SaveError(e, ResourceStrings.StringLookup.GetString(40628));
        }

        // After an exception partway through the loop, the entries added so far are still
        // returned.
        return temp;
    }

    internal static List<ShellExtension2> BuildTopListing(bool refresh = false)
    {

        topItems.Clear();

        try
        {
            // The empty seed keeps every MergeRecords result below non-null even when all record
            // lists are null.
            List<IPathProvider> seed = new List<IPathProvider>();
            // Up to 50 overlays come first, and the same slice is used to drop file, folder and
            // drive records sharing an overlay's path. Each of those three adds at most 50, so the
            // listing holds at most 200 entries.
            var recentOverlays = overlays?.Take(50);

            var withOverlays = MergeRecords(seed, recentOverlays);
            var recentFiles = ExcludeExisting(fileRecords, recentOverlays, 50);
            var withFiles = MergeRecords(withOverlays, recentFiles);
            var recentFolders = ExcludeExisting(folderRecords, recentOverlays, 50);

            var withFolders = MergeRecords(withFiles, recentFolders);
            var recentDrives = ExcludeExisting(driveRecords, recentOverlays, 50);


            // The merged records are ordered by sort key, highest first, before being turned into
            // items.
            foreach (var item in MergeRecords(withFolders, recentDrives).OrderByDescending(a => a.GetSortKey()).ToList())
            {
                if (Directory.Exists(item.GetPath()))
                {
                    var z = new DirectoryNode(item.GetPath());
                    topItems.Add(z);
                }
                else
                {
                    var z = new FileItem(item.GetPath());
                    topItems.Add(z);
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger.SaveError(e, ResourceStrings.StringLookup.GetString(40670));
        }

        return topItems;
    }

    internal static List<ShellExtension2> BuildStyledListing(ItemNode key)
    {
        var temp = new List<ShellExtension2>();

        try
        {
            var color = key.GetColor();
            var iconPath = key.GetIconPath();
            IEnumerable<IStyledRecord> files = fileRecords;
            // A colour takes precedence over an icon path; when both are empty no filter applies
            // and every record is listed.
            if (!string.IsNullOrEmpty(color))
            {
                files = files?.Where(a => a.GetColor() == color);
            }
            else if (!string.IsNullOrEmpty(iconPath))
            {
                files = files?.Where(a => a.GetIconPath() == iconPath);
            }

            IEnumerable<IStyledRecord> folders = folderRecords;
            if (!string.IsNullOrEmpty(color))
            {
                folders = folders?.Where(a => a.GetColor() == color);
            }
            else if (!string.IsNullOrEmpty(iconPath))
            {
                folders = folders?.Where(a => a.GetIconPath() == iconPath);
            }

            IEnumerable<IStyledRecord> drives = driveRecords;
            if (!string.IsNullOrEmpty(color))
            {
                drives = drives?.Where(a => a.GetColor() == color);
            }
            else if (!string.IsNullOrEmpty(iconPath))
            {
                drives = drives?.Where(a => a.GetIconPath() == iconPath);
            }

            var datas = MergeRecords(files, folders);
            datas = MergeRecords(datas, drives);

            // MergeRecords returns null only when all three sources are null, and then the result
            // is an empty list rather than null.
            if (datas == null) { return temp; }

            foreach (var item in datas.OrderByDescending(a => a.GetSortKey()))
            {
                if (Directory.Exists(item.GetPath()))
                {
                    var z = new DirectoryNode(item.GetPath());
                    temp.Add(z);
                }
                else
                {
                    var z = new FileItem(item.GetPath());
                    temp.Add(z);
                }
            }
        }
        catch (Exception e)
        {
            ErrorLogger.SaveError(e, ResourceStrings.StringLookup.GetString(40712));
        }


        return temp;
    }

    internal static IEnumerable<ShellExtension2> GetListingForMode(int mode, ItemNode lookupKey)
    {
        if (mode == 2)
        {
            // Mode 2 filters overlays by the node's id as text, without reloading them.
            var colorTarget = lookupKey.GetId().ToString();
            return BuildFilteredListing(false, colorTarget);
        }
        else if (mode == 3)
        {
            return BuildStyledListing(lookupKey);
        }

        // Modes other than 2 and 3 produce null, not an empty sequence.
        return null;
    }


    /// <summary>
    /// The result is lazy: filtering and the count cap run on enumeration, against the lists'
    /// contents at that time.
    /// </summary>
    private static IEnumerable<IStyledRecord> ExcludeExisting(IEnumerable<IStyledRecord> source, IEnumerable<IPathProvider> exitData, int count = 50)
    {
        if (source == null) { return null; }
        if (exitData == null) { return source; }
        // Records whose path matches an overlay are left out; the path comparison ignores case via
        // ToLower.
        var targetGood = source.Where(item => exitData?.FirstOrDefault(a => a.GetPath().ToLower() == item.GetPath().ToLower()) == null);

        // Where never returns null, so this branch is not reached.
        if (targetGood == null) { return null; }

        var takeOnlyMax = targetGood.Take(count);

        return takeOnlyMax;
    }

    /// <summary>
    /// Returns whichever input is non-null, or null if both are. The Concat is lazy, so callers see
    /// the source lists as they are when enumerating.
    /// </summary>
    static private IEnumerable<IPathProvider> MergeRecords(IEnumerable<IPathProvider> first, IEnumerable<IPathProvider> second)
    {

        if (first == null && second == null) { return null; }

        if (first == null)
        {
            return second;
        }
        else if (second == null)
        {
            return first;
        }

        return first.Concat(second);
    }

    internal static void AddActiveItem(FolderItemNode itemData)
    {
        // Once more than 100 items are held, the whole list is emptied before adding. With 101
        // items, the next call leaves just the new one.
        if (CacheService.activeItems.Count > 100) { CacheService.activeItems.Clear(); }
        CacheService.activeItems.Add(itemData);
    }

    internal static void RemoveActiveItem(FolderItemNode itemData)
    {
        // Removes only the first entry equal to the argument, and does nothing if none matches.
        activeItems.Remove(itemData);
    }

    internal static void RefreshActiveItems()
    {
        // Clears the category cache first so redrawn items that call GetCachedItems get nodes
        // built from the new records.
        cachedItems = null;
        foreach (var item in CacheService.activeItems)
        {
            item.RedrawAllRecords();
        }
    }

    public CacheService()
    {
    }

}
