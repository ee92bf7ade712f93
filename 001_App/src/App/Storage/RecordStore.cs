/*
 * Keeps a persisted list of cached items with per-item launch counts. The static constructor loads
 * the list from a file in the local folder. RecordUsage bumps or adds an entry and then writes the
 * whole list back.
 */
using System.Collections.Generic;
using System.Linq;

namespace App.Storage
{
    public class RecordStore
    {
        private static List<CachedItem> _appModels;
        private static string _appAssocFilePath;

        static RecordStore()
        {
            _appModels = new List<CachedItem>();
            _appAssocFilePath = System.IO.Path.Combine(AppPaths.LOCAL_FOLDER_NAME, AppPaths.APPS_FILE_NAME);
            // Init replaces the empty list assigned above with whatever storage returns.
            Init();
        }

        /// <summary>
        /// Linear scan with ordinal string equality on GetId. Returns null when nothing matches.
        /// </summary>
        public static CachedItem FindById(string id)
        {
            return _appModels.FirstOrDefault(item => item.GetId() == id);
        }

        public static void RecordUsage(CachedItem appModel)
        {
            var resourceToAssociate = FindById(appModel.GetId());

            // The stored entry is incremented, not the passed instance. For example, the first
            // call for an id sets its count to 1, and the second raises it to 2.
            if (resourceToAssociate != null)
            {
                var increaseLaunchCount = resourceToAssociate;
                var launchCount = increaseLaunchCount.LaunchCount();
                increaseLaunchCount.SetLaunchCount(launchCount + 1);
            }
            else
            {
                appModel.SetLaunchCount(1);
                _appModels.Add(appModel);
            }

            FileStorage.SaveFileToStorage(_appModels, _appAssocFilePath, true);
        }

        private static void Init()
        {
            _appModels = FileStorage.GetFromStorageFile<List<CachedItem>>(_appAssocFilePath, true);

            if (_appModels == null)
            {
                // A missing or unreadable store starts empty.
                _appModels = new List<CachedItem>();
            }
        }
    }
}
