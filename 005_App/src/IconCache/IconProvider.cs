/*
 * Maps file names and extensions to icon image files on disk and registers a text-file icon
 * handler through ComRegistrar. The static constructor creates the shared handler and the sources
 * dictionary, fills the dictionary from a persisted object store, and then runs
 * Bootstrapper.Initialize, so every public call sees the cache already loaded. Icon lookups go
 * from FindSource through ResolveIconFile to CreateIconFile or CreateEmbeddedIconFile, which write
 * to the path GetCacheFilePath gives. SaveSource records a source and rewrites the store. The
 * handler methods pass the handler type's GUID, group, display name and the bootstrapper's
 * processor architecture to ComRegistrar.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using App.Groups;
using App.Shell.Kinds;
using AssociationSupport;
using Bootstrap;
using CyneBex.Common;
using CyneBex.Icons;
using CyneBex.Common.Managers;
using ComRegistration;
using ExtensionRegistry;
using FileAssociations;
using InstalledApps;
using DisplayLabels;
using Overlays.TextFile;
using RegistryHelpers;
using ResourceStrings;

namespace IconCache
{
    public class IconProvider
    {
        #region Members

        /// <summary>
        /// One handler instance shared by every COM registration method here; its runtime type
        /// supplies the GUID, group and display name.
        /// </summary>
        private static TextFileIconHandler handler;
        /// <summary>
        /// Icon sources keyed by IconSource.GetName(). LoadCache and SaveSource both use that key,
        /// and SaveCache writes all values back to the store.
        /// </summary>
        private static Dictionary<string, IconSource> sources;

        #endregion

        #region Constructors

        /// <summary>
        /// An exception thrown here surfaces as a TypeInitializationException and leaves the whole
        /// type unusable.
        /// </summary>
        static IconProvider()
        {
            handler = new TextFileIconHandler();
            sources = new Dictionary<string, IconSource>();
            // Must run after the dictionary is created because LoadCache adds into sources; its
            // returned list is not used here.
            LoadCache();
            Bootstrapper.Initialize();
        }

        #endregion

        #region Methods

        /// <summary>
        /// A catalog record for the lower-cased full name wins; otherwise the icon file is resolved
        /// from the extension alone. Any exception, including one from a null fileName, is logged
        /// with the file name and the method returns null, so callers must handle null.
        /// </summary>
        public static string GetIconPath(string fileName)
        {
            string iconPath = null;
            try
            {
                FileRecord record = IconCatalog.FindRecord(fileName.ToLower());
                if (record != null)
                {
                    iconPath = ((IStyledRecord)record).GetIconPath();
                }
                else
                {
                    iconPath = ResolveIconFile(System.IO.Path.GetExtension(fileName));
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex, fileName + StringLookup.Get(42114));
            }
            return iconPath;
        }

        /// <summary>
        /// An extension registered with ExtensionManager counts at once and is logged as info;
        /// otherwise the full name is checked against the IconCatalog instance.
        /// </summary>
        public static bool IsIconFile(string fileName)
        {
            if (ExtensionManager.IsExtensionRegistered(System.IO.Path.GetExtension(fileName)))
            {
                ErrorLogger.LogInfo(StringLookup.Get(42130) + fileName + StringLookup.Get(42140));
                return true;
            }
            return IconCatalog.GetInstance().Contains(fileName);
        }

        public static string[] GetCachedNames()
        {
            return sources.Select(item => item.Value).Select(item => item.GetName()).ToArray();
        }

        /// <summary>
        /// Returns false only for null input. Sources are grouped by name, and each group picks a
        /// primary: the first with kind 2, else the first member. Example: group ".txt" with kinds
        /// [1, 2] makes the second the primary, builds its icon file, calls SetClassesRootEntry for
        /// the first and SetCurrentUserEntry for the second, then stores the primary.
        /// </summary>
        public static bool RegisterSources(IEnumerable<IconSource> iconSources)
        {
            if (iconSources == null)
            {
                return false;
            }
            var groups = iconSources.GroupBy(item => item.GetName());
            foreach (var group in groups)
            {
                var list = group.ToList();
                var primary = list.FirstOrDefault(item => item.GetKind() == 2);
                if (primary == null)
                {
                    primary = list[0];
                }
                CreateIconFile(primary);
                // Members whose kind is not 0, 1 or 2 get no registry action.
                foreach (var source in group)
                {
                    if (source.GetKind() == 0)
                    {
                        ExtensionManager.RemoveExtension(source.GetName(), true, false);
                        continue;
                    }
                    if (source.GetKind() == 1)
                    {
                        AppRegistry.SetClassesRootEntry(source.GetProgId(), true, false);
                        continue;
                    }
                    if (source.GetKind() == 2)
                    {
                        AppRegistry.SetCurrentUserEntry(source.GetProgId(), true, false);
                    }
                }
                // Persisting here rewrites the whole store once per group.
                SaveSource(primary, true);
            }
            return true;
        }

        /// <summary>
        /// Reads the store again on each call, which also adds any names missing from sources.
        /// Returns null when the store yields nothing.
        /// </summary>
        public static IEnumerable<string> EnumerateSourceNames()
        {
            var loaded = LoadCache();
            if (loaded == null)
            {
                return null;
            }
            return loaded.Select(item => item.GetName());
        }

        public static bool RegisterIcon(string extension, Icon icon)
        {
            if (string.IsNullOrEmpty(extension) || icon == null)
            {
                return false;
            }
            // Leading and trailing dots are trimmed, so ".txt" and "txt" register the same entry.
            return EntryLocator.RegisterIcon(extension.Trim('.'), icon);
        }

        public static bool RegisterName(string extension)
        {
            if (string.IsNullOrEmpty(extension))
            {
                return false;
            }
            return EntryLocator.RegisterName(extension.Trim('.'));
        }

        public static bool RegisterNamedIcon(string extension, string name, Icon icon)
        {
            // Only name is checked; a null extension throws at Trim.
            if (name == null)
            {
                return false;
            }
            return EntryLocator.RegisterNamedIcon(extension.Trim('.'), name.Trim('.'), icon);
        }

        public static Bitmap GetThumbnail(string extension, int size = 48)
        {
            string iconFile = ResolveIconFile(extension);
            Bitmap thumbnail = null;
            // File.Exists returns false for a null path, so a null from ResolveIconFile gives a
            // null bitmap, not an exception.
            if (System.IO.File.Exists(iconFile))
            {
                thumbnail = ThumbnailService.CreateThumbnail(ThumbnailService.LoadImage(iconFile), size);
            }
            return thumbnail;
        }

        /// <summary>
        /// Kind 3 sources keep an existing cache file or ask ExtensionManager to prepare one. Any
        /// other source is rebuilt unless sources holds an entry with the same location and index
        /// and the file already exists.
        /// </summary>
        public static string ResolveIconFile(string extension)
        {
            string cacheFile = GetCacheFilePath(extension);
            bool exists = System.IO.File.Exists(cacheFile);
            var source = FindSource(extension);
            if (source?.GetKind() == 3)
            {
                if (!exists)
                {
                    cacheFile = ExtensionManager.PrepareCacheFile(extension);
                }
            }
            else
            {
                // Starts true, so an extension not yet in sources is always rebuilt, and it is not
                // stored in sources on this path.
                bool refresh = true;
                if (sources.ContainsKey(extension))
                {
                    var cached = sources[extension];
                    // Example: cached "shell.dll" index 3 against current "shell.dll" index 3
                    // reuses the file. If the index became 4, the new source is stored and
                    // persisted, and refresh stays true, so the file is rebuilt.
                    if (cached.GetIconLocation() == source.GetIconLocation() && cached.GetIconIndex() == source.GetIconIndex())
                    {
                        refresh = false;
                    }
                    else
                    {
                        SaveSource(source, true);
                    }
                }
                // Even an unchanged source is rebuilt when its file is missing.
                if (refresh || !exists)
                {
                    return CreateIconFile(source);
                }
            }
            return cacheFile;
        }

        /// <summary>
        /// Returns false when the handler class is not registered for the current architecture.
        /// Otherwise returns RegistryLookup.HasMatchingProductCode for the handler GUID, group,
        /// display name and a single association for this extension. IsRegistered relies on this
        /// result.
        /// </summary>
        public static bool UnregisterHandler(string extension)
        {
            bool result = false;
            var category = Bootstrapper.ProcessorArchitecture;
            if (ComRegistrar.GetRegisteredClass(handler, category) == null)
            {
                return result;
            }
            var type = handler.GetType();
            var group = GroupAttribute.GetCategoryOrNone(type);
            var displayName = DisplayLabelAttribute.GetDisplayNameOrTypeName(type);
            return RegistryLookup.HasMatchingProductCode(type.GUID, group, displayName, new AssociationAttribute(ShellItemKind.SupportedFileExtension, new[] { extension }), category);
        }

        /// <summary>
        /// With reset, an existing handler class key is removed first. One association is built per
        /// extension and passed to UnregisterCategoryImplementations. An empty array skips that
        /// call, and a null array throws in the loop.
        /// </summary>
        public static void RegisterHandlers(string[] extensions, bool reset = false)
        {
            var category = Bootstrapper.ProcessorArchitecture;
            if (reset && ComRegistrar.GetRegisteredClass(handler, category) != null)
            {
                ComRegistrar.RemoveClassKey(handler, category);
            }

            var type = handler.GetType();
            var attrs = new List<AssociationAttribute>();
            foreach (var item in extensions)
            {
                attrs.Add(new AssociationAttribute(ShellItemKind.SupportedFileExtension, new[] { item }));
            }

            var group = GroupAttribute.GetCategoryOrNone(type);
            if (attrs.Any())
            {
                var displayName = DisplayLabelAttribute.GetDisplayNameOrTypeName(type);
                // Falls back to the bare type name when no display name comes back.
                if (displayName == null)
                {
                    displayName = type.Name;
                }
                ComRegistrar.UnregisterCategoryImplementations(type.GUID, group, displayName, attrs, category);
            }
        }

        /// <summary>
        /// Always returns true; either registers the handler class or removes its key for the
        /// current architecture.
        /// </summary>
        public static bool SetEnabled(bool enabled = true)
        {
            var category = Bootstrapper.ProcessorArchitecture;
            if (enabled)
            {
                ComRegistrar.RegisterClass(handler, category, true);
            }
            else
            {
                ComRegistrar.RemoveClassKey(handler, category);
            }
            return true;
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Registers the handler class first if it is missing. An explicit null array uses the
        /// handler type's own AssociationAttribute list, inherited ones included. Any other array,
        /// even the empty one a no-argument params call produces, becomes a single
        /// FileExtensionsAttribute covering all given extensions.
        /// </summary>
        internal static void RegisterExtensions(params string[] fileExtension)
        {
            var type = handler.GetType();
            var category = Bootstrapper.ProcessorArchitecture;
            if (ComRegistrar.GetRegisteredClass(handler, category) == null)
            {
                ComRegistrar.RegisterClass(handler, category, true);
            }
            IEnumerable<AssociationAttribute> associations = null;
            if (fileExtension == null)
            {
                associations = type.GetCustomAttributes(typeof(AssociationAttribute), true).OfType<AssociationAttribute>().ToList();
            }
            else
            {
                associations = new List<FileExtensionsAttribute>()
                {
                    new FileExtensionsAttribute(ShellItemKind.SupportedFileExtension, fileExtension)
                };
            }
            var group = GroupAttribute.GetCategoryOrNone(type);
            var displayName = DisplayLabelAttribute.GetDisplayNameOrTypeName(type);
            ComRegistrar.RegisterCategoryImplementations(type.GUID, group, displayName, associations, category);
        }

        /// <summary>
        /// Acts as an upsert by name: a new key is added and an existing one replaced. With persist
        /// set, the whole store is rewritten.
        /// </summary>
        private static void SaveSource(IconSource source, bool persist = true)
        {
            var name = source.GetName();
            if (!sources.Keys.Contains(name))
            {
                sources.Add(name, null);
            }
            sources[name] = source;
            if (persist)
            {
                SaveCache();
            }
        }

        private static void SaveCache()
        {
            var values = sources.Select(item => item.Value);
            // The same data-directory path that LoadCache reads.
            var path = System.IO.Path.Combine(AppPaths.DataDirectory, AppPaths.IconCacheFile);
            ObjectStore.Save(values, path, true);
        }

        private static List<IconSource> LoadCache()
        {
            // Yields null when the store returns null. Entries whose name equals string-table
            // entry 38052 are dropped before merging.
            var loaded = ObjectStore.Load<List<IconSource>>(System.IO.Path.Combine(AppPaths.DataDirectory, AppPaths.IconCacheFile), true)?.Where(item => item.GetName() != StringLookup.Get(38052))?.ToList();
            if (loaded != null)
            {
                foreach (var item in loaded)
                {
                    // Existing dictionary entries win, so a reload never overwrites sources
                    // changed in memory.
                    if (!sources.Keys.Contains(item.GetName()))
                    {
                        sources.Add(item.GetName(), item);
                    }
                }
            }
            return loaded;
        }

        /// <summary>
        /// Registered extensions use ExtensionManager's own file path. Any other extension maps to
        /// a data subfolder file named by its hash plus a string-table suffix, so the same
        /// extension always gets the same path and rebuilds overwrite it. The folder is created on
        /// demand.
        /// </summary>
        private static string GetCacheFilePath(string extension)
        {
            if (ExtensionManager.IsExtensionRegistered(extension))
            {
                return ExtensionManager.GetIconFilePath(extension);
            }
            string folder = System.IO.Path.Combine(AppPaths.DataDirectory, StringLookup.Get(10370));
            string fileName = NameHasher.ComputeHash(extension) + StringLookup.Get(3086);
            if (!System.IO.Directory.Exists(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }
            return System.IO.Path.Combine(folder, fileName);
        }

        /// <summary>
        /// Returns null for a null source and leaves kind 3 sources at null. Kind 0 goes straight
        /// to the embedded path. Other kinds need a location, which is unquoted and expanded if not
        /// found. If the file is still missing, the embedded path is tried, and an empty result
        /// throws with the name and location.
        /// </summary>
        private static string CreateIconFile(IconSource source)
        {
            if (source == null)
            {
                return null;
            }
            string iconFile = null;
            if (source.GetKind() == 0)
            {
                iconFile = CreateEmbeddedIconFile(source);
            }
            else if (source.GetKind() != 3)
            {
                if (string.IsNullOrEmpty(source.GetIconLocation()))
                {
                    return null;
                }
                string location = source.GetIconLocation();
                location = location.Trim('"');
                if (!System.IO.File.Exists(location))
                {
                    location = PathExpander.Expand(location);
                }
                if (!System.IO.File.Exists(location))
                {
                    iconFile = CreateEmbeddedIconFile(source);
                    if (string.IsNullOrEmpty(iconFile))
                    {
                        throw new Exception(StringLookup.Get(41874) + source.GetName() + StringLookup.Get(42154) + location);
                    }
                }
                else
                {
                    // When ExtractIcon returns null, the result stays null and nothing is written.
                    var writer = ThumbnailService.ExtractIcon(location, source.GetIconIndex());
                    if (writer != null)
                    {
                        iconFile = GetCacheFilePath(source.GetName());
                        if (System.IO.File.Exists(iconFile))
                        {
                            // The old file is deleted before the new icon is saved to the same
                            // path.
                            FileOperations.DeleteFile(iconFile);
                        }
                        writer.Save(iconFile);
                    }
                }
            }
            return iconFile;
        }

        /// <summary>
        /// A location starting with string-table prefix 42196 is decoded, written to the cache
        /// path, and that path is returned. Any other non-empty location is returned unchanged. An
        /// empty location takes the system icon for the name and saves it to the cache path; when
        /// no icon is found, the empty location is returned.
        /// </summary>
        private static string CreateEmbeddedIconFile(IconSource source)
        {
            string location = source.GetIconLocation();
            if (!string.IsNullOrEmpty(source.GetIconLocation()))
            {
                if (location.StartsWith(StringLookup.Get(42196)))
                {
                    location = ContentDecoder.Decode(location);
                    string iconFile = GetCacheFilePath(source.GetName());
                    ThumbnailService.WriteIconData(location, iconFile);
                    location = iconFile;
                }
            }
            else
            {
                var icon = IconExtractor.GetExtensionIcon(source.GetName(), false);
                if (icon != null)
                {
                    location = GetCacheFilePath(source.GetName());
                    if (System.IO.File.Exists(location))
                    {
                        System.IO.File.Delete(location);
                    }
                    ThumbnailService.SaveIcon(icon, location);
                }
            }
            return location;
        }

        public static bool IsRegistered(string extension)
        {
            // Short-circuits, so the registry is queried only for extensions already in sources.
            return sources.Keys.Contains(extension) && UnregisterHandler(extension);
        }

        /// <summary>
        /// Reduces the input to its extension, so "a.txt" and ".txt" both look up ".txt". A
        /// registered extension gets a synthetic kind 3 source. No registry entries gives a source
        /// with only its name set; otherwise a kind 2 entry is preferred over the first.
        /// </summary>
        public static IconSource FindSource(string fileName)
        {
            fileName = System.IO.Path.GetExtension(fileName);
            if (ExtensionManager.IsExtensionRegistered(fileName))
            {
                IconSource registered = new IconSource();
                registered.SetName(fileName);
                registered.SetKind(3);
                return registered;
            }
            var entries = AppRegistry.GetEntries(fileName, true);
            if (entries == null)
            {
                IconSource empty = new IconSource();
                empty.SetName(fileName);
                return empty;
            }
            var found = entries.FirstOrDefault(item => item.GetKind() == 2);
            if (found == null)
            {
                found = entries[0];
            }
            return found;
        }

        /// <summary>
        /// Files IsIconFile accepts get their own icon; all others get the cached icon for their
        /// extension at the requested size.
        /// </summary>
        public static Icon GetIcon(string fileName, int size)
        {
            if (IsIconFile(fileName))
            {
                return GetFileIcon(fileName);
            }
            return GetCachedIcon(System.IO.Path.GetExtension(fileName), size);
        }

        private static Icon GetFileIcon(string fileName)
        {
            Icon icon = null;
            FileRecord record = IconCatalog.FindRecord(fileName.ToLower());
            if (record != null)
            {
                icon = IconExtractor.GetFileIcon(((IStyledRecord)record).GetIconPath());
            }
            else
            {
                icon = IconExtractor.GetExtensionIcon(System.IO.Path.GetExtension(fileName), false);
            }
            return icon;
        }

        private static Icon GetCachedIcon(string extension, int size)
        {
            // A miss triggers one reload of the store before giving up.
            if (!sources.Keys.Contains(extension))
            {
                LoadCache();
            }
            if (!sources.Keys.Contains(extension))
            {
                return null;
            }
            string iconFile = GetCacheFilePath(extension);
            // Returns null unless the file exists and ends with the cache suffix, which a path
            // from ExtensionManager may not.
            if (System.IO.File.Exists(iconFile) && iconFile.EndsWith(StringLookup.Get(3086)))
            {
                IconFileLoader loader = new IconFileLoader(StringLookup.Get(42202));
                loader.Load(iconFile);
                return ThumbnailService.GetSizedIcon(loader, size);
            }
            return null;
        }

        #endregion
    }
}
