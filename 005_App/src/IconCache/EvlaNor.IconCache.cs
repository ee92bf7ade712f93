/*
 * Keeps a per-extension cache of extracted icon files together with the shell-handler
 * registrations that go with them. A static dictionary keyed by extension is filled from a
 * serialized file on first use, changed by UpdateEntry and written back by SaveEntries. FindEntry
 * builds an entry for an extension, either as built-in or from registry values split into a source
 * path and an icon index. ResolveIconPath and ExtractIcon turn that entry into an icon file under
 * a data folder, which GetIcon and LoadBitmap read back. RegisterHandlers, UnregisterHandlers and
 * RegisterHandler write, remove or check handler registrations for the ShellHost type under
 * ColorRegistry.Root.
 */
using ResourceStrings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Models;
using Shell;

namespace IconCache
{
    public class IconCache2
    {
        /// <summary>
        /// The runtime type of this instance supplies the GUID, class key and name for every
        /// registration, and the instance itself is passed to ShellRegistrar key lookups.
        /// </summary>
        private static ShellHost host;
        /// <summary>
        /// Keys are extensions exactly as callers pass them; nothing in this class normalizes case
        /// or leading dots before lookup.
        /// </summary>
        private static Dictionary<string, IconEntry> entries;

        /// <summary>
        /// The host and the empty dictionary must exist before LoadEntries runs, because
        /// LoadEntries adds into the dictionary.
        /// </summary>
        static IconCache2()
        {
            host = new ShellHost();
            entries = new System.Collections.Generic.Dictionary<string, IconEntry>();
            LoadEntries();
            ColorRegistry.Initialize();
        }


        /// <summary>
        /// A non-null lookup result is cast to IconProvider, which throws if the source is another
        /// type. Otherwise only the extension part is resolved and not lowercased, so "Report.TXT"
        /// falls back to ResolveIconPath(".TXT"). A null argument throws at ToLower.
        /// </summary>
        public static string GetIconPath(string extension)
        {
            string path = null;
            IconSource source = ExtensionLookup.Find(extension.ToLower());
            if (source != null)
            {
                 path=((IconProvider)source).GetPath();
            }
            else
            {
                path=ResolveIconPath (System.IO.Path.GetExtension(extension));
            }
            return path;
        }

        /// <summary>
        /// The built-in test sees only the extension part, while Supports receives the full
        /// argument. A built-in match is logged between two string-table texts before returning
        /// true.
        /// </summary>
        public static bool HasIconFor(string extension)
        {
            if (ExtensionRules.IsBuiltIn(System.IO.Path.GetExtension(extension)))
            {
                Log.Write(StringTable.Get(41436) + extension + StringTable.Get(41446));
                return true;
            }
            return ExtensionLookup.Current().Supports(extension);
        }

        /// <summary>
        /// Writes nothing to the entries file; it registers or unregisters handlers for every
        /// cached extension. Unregistering also deletes the host key. With an empty cache,
        /// registering still creates one handler with no extensions.
        /// </summary>
        public static void SaveAllEntries(bool register = true)
        {
            var extensions = entries.Select(item => item.Value)?.Select(item => item.GetExtension())?.ToArray();
            if (register)
            {
                RegisterHandlers(extensions);
            }
            else
            {
                UnregisterHandlers(extensions, true);
            }
        }


        /// <summary>
        /// Extensions with no entry are skipped silently. Non-built-in entries get their icon
        /// extracted and a handler registered one at a time, and every found entry is cached and
        /// saved. The file is therefore rewritten once per extension. Returns true unless
        /// ExtractIcon throws for a missing source file.
        /// </summary>
        public static bool RegisterEntries(IEnumerable<string> extensions)
        {
            foreach (string extension in extensions)
            {
                var entry = FindEntry(extension);
                if (entry != null)
                {
                    if (!entry.IsBuiltIn())
                    {
                        ExtractIcon(entry);
                       RegisterHandlers(new string[] { entry.GetExtension() });
                    }
                    UpdateEntry(entry, true);
                }
            }
            return true;
        }


        /// <summary>
        /// Rereads the file on each call and merges unseen keys into the cache. The names come from
        /// the file list, not the merged dictionary, and are evaluated lazily.
        /// </summary>
        public static IEnumerable<string> GetEntryNames()
        {
            var ext = LoadEntries();
            if (ext == null) return null;
            return ext.Select(item => item.GetExtension());
        }


        /// <summary>
        /// Trim removes every dot at both ends, so "..png." becomes "png".
        /// </summary>
        public static bool SetIcon(string extension, Icon icon)
        {
            if (string.IsNullOrEmpty(extension) || icon == null) return false;
            return ExtensionStore.SetIcon(extension.Trim('.'), icon);
        }


        public static bool HasExtension(string extension)
        {
            if (string.IsNullOrEmpty(extension)) return false;
            return ExtensionStore.HasExtension(extension.Trim('.'));
        }


        /// <summary>
        /// Only name is checked for null; a null extension throws at Trim.
        /// </summary>
        public static bool AddIconMapping(string extension, string name, Icon icon)
        {
            if (name == null) return false;
            return ExtensionStore.AddMapping(extension.Trim('.'),name.Trim('.'), icon);
        }

        /// <summary>
        /// Resolving the path may extract the icon as a side effect. Returns null when no icon file
        /// exists afterwards.
        /// </summary>
        public static Bitmap LoadBitmap(string extension, int width = 48)
        {
            string path = ResolveIconPath(extension);
            Bitmap bitmap = null;
            if (File.Exists(path))
            {
                bitmap = ImageFactory.Resize(ImageFactory.Load(path), width);
            }
            return bitmap;
        }

        /// <summary>
        /// Built-in icons are extracted only when their file is missing, and the computed path is
        /// returned. For other extensions the icon is re-extracted unless the cached entry has the
        /// same source path and index as the registry. A changed entry is also cached and saved
        /// first. An extension not yet cached is therefore extracted on every call.
        /// </summary>
        public static string ResolveIconPath(string extension)
        {
            string path = GetIconFilePath(extension);
            bool exists = File.Exists(path);
            IconEntry entry = FindEntry(extension);
            if (entry?.IsBuiltIn() == true)
            {
                if (!exists)
                {
                    ExtensionRules.ExtractBuiltInIcon(extension);
                }
            }
            else
            {
                bool updateIcon = true;
                // Both conditions are needed: entry is null when the registry has no values, and
                // the cache may lack the key.
                if (entry != null && entries.ContainsKey(extension))
                {
                    var stored = entries[extension];
                    if (stored.GetSourcePath() == entry.GetSourcePath() && stored.GetIconIndex() ==entry.GetIconIndex())
                    {
                        updateIcon = false;
                    }
                    else {
                        UpdateEntry(entry, true);
                    }
                }
                // exists was read before any extraction. When entry is null, ExtractIcon returns
                // null, so the method returns null instead of the path.
                if (updateIcon || !exists)
                {
                    return ExtractIcon(entry);
                }
            }
            return path;
        }

        /// <summary>
        /// Only checks the registry; it registers nothing. Returns false when the host key is
        /// absent under the root, otherwise whether a handler for this one extension is recorded.
        /// </summary>
        public static bool RegisterHandler(string extension)
        {
            bool result = false;
            var root = ColorRegistry.Root;
            if (ShellRegistrar.FindKey(host, root) == null) return result;

            var type = host.GetType();
            var registration = ClassKeyFactory.Create(type);
            string name = ProgIdResolver.GetName(type);
            var handler = new HandlerAttribute(RegistrationFlags.Extension, new string[] { extension });
            return RegistryAccess.Contains(type.GUID, registration, name, handler, root);
        }

        /// <summary>
        /// Always returns true. Unregistering here keeps the host key, unlike
        /// SaveAllEntries(false).
        /// </summary>
        public static bool ApplyChanges(bool register, string[] extensions)
        {
            if (register)
            {
                RegisterHandlers(extensions);
            }
            else
            {
                UnregisterHandlers(extensions);
            }
            return true;
        }

        /// <summary>
        /// The key is deleted first, when requested and present. Unregister is called only if at
        /// least one extension was given. The type name is the fallback when the resolver returns
        /// null.
        /// </summary>
        private static void UnregisterHandlers(string[] extensions, bool deleteKey = false)
        {
            var root = ColorRegistry.Root;
            if (deleteKey && ShellRegistrar.FindKey(host, root) != null)
            {
                ShellRegistrar.DeleteKey(host, root);
            }

            var type = host.GetType();
            List<HandlerAttribute> handlers = new List<HandlerAttribute>();
            foreach (var extension in extensions)
            {
                handlers.Add(new HandlerAttribute(RegistrationFlags.Extension, new string[] { extension }));
            }
            var registration = ClassKeyFactory.Create(type);
            if (handlers.Any())
            {
                string name = ProgIdResolver.GetName(type) ?? type.Name;

                ShellRegistrar.Unregister(type.GUID, registration, name, handlers, root);
            }
        }

        /// <summary>
        /// The host key is created when missing. A null array means registering every
        /// HandlerAttribute declared on the host type; otherwise one attribute covers all given
        /// extensions. Calling with no arguments passes an empty array, not null.
        /// </summary>
        internal static void RegisterHandlers(params string[] fileExtension)
        {
            var type = host.GetType();
            var root = ColorRegistry.Root;

            if (ShellRegistrar.FindKey(host, root) == null)
            {
                ShellRegistrar.CreateKey(host, root, true);
            }

            IEnumerable<HandlerAttribute> handlers = null;

            if (fileExtension == null)
            {
                handlers = type.GetCustomAttributes(typeof(HandlerAttribute), true).OfType<HandlerAttribute>().ToList();
            }
            else
            {
                handlers = new List<ExtensionHandlerAttribute>() { new ExtensionHandlerAttribute(RegistrationFlags.Extension, fileExtension) };
            }

            var registration = ClassKeyFactory.Create(type);
            string name = ProgIdResolver.GetName(type);
            ShellRegistrar.Register(type.GUID, registration, name, handlers, root);
        }

        /// <summary>
        /// Adding a null placeholder and then assigning works as an upsert, so an existing entry is
        /// replaced. With save true, the whole file is rewritten.
        /// </summary>
        private static void UpdateEntry(IconEntry entry, bool save = true)
        {
            string key = entry.GetExtension();
            if (!entries.Keys.Contains(key))
            {
                entries.Add(key, null);
            }
            entries[key] = entry;
            if (save)
            {
                SaveEntries();
            }
        }

        /// <summary>
        /// Serializes every cached entry, in dictionary enumeration order, to the entries file in
        /// the data folder.
        /// </summary>
        private static void SaveEntries()
        {
            var values = entries.Select(item => item.Value);
            string path = System.IO.Path.Combine(Paths.DataFolder, Paths.EntriesFile);
            Serializer.Save((object)values, path, true);
        }

        /// <summary>
        /// Cached entries win over file entries, and later duplicates in the file are ignored. The
        /// returned list is the raw file content, duplicates included, or null.
        /// </summary>
        private static List<IconEntry> LoadEntries()
        {
            var loaded = Serializer.Load<List<IconEntry>>(System.IO.Path.Combine(Paths.DataFolder, Paths.EntriesFile), true);
            if (loaded != null)
            {
                foreach (IconEntry entry in loaded)
                {
                    if (!entries.Keys.Contains(entry.GetExtension()))
                    {
                        entries.Add(entry.GetExtension(), entry);
                    }
                }
            }
            return loaded;
        }

        /// <summary>
        /// Built-in icons are named by the dot-trimmed extension, so ".txt" gives "txt" plus the
        /// table suffix. Other icons are named by a hash of the extension under a data subfolder.
        /// The folder is created as a side effect, even for plain lookups.
        /// </summary>
        private static string GetIconFilePath(string extension)
        {
            string folder;
            string file;

            if (ExtensionRules.IsBuiltIn(extension))
            {
                folder = Paths.BuiltInIconFolder;
                file = extension.Trim(new char[]{'.',}) + StringTable.Get(3086);
            }
            else
            {
                folder = System.IO.Path.Combine(Paths.DataFolder, StringTable.Get(10370));
                file = PathHasher.Hash(extension) + StringTable.Get(3086);
            }

            if (!System.IO.Directory.Exists(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }

            return System.IO.Path.Combine(folder, file);
        }

        /// <summary>
        /// Returns null for a null entry or an empty source path.
        /// </summary>
        private static string ExtractIcon(IconEntry entry)
        {
            if (entry == null || string.IsNullOrEmpty(entry.GetSourcePath())) return null;

            string sourcePath = entry.GetSourcePath();

            // Registry paths may be quoted, e.g. "\"C:\\a.dll\"" becomes C:\a.dll.
            sourcePath = sourcePath.Trim(new char[] { '\"', });

            // Not found as given, so the path is resolved once more before giving up with an
            // exception.
            if (!File.Exists(sourcePath))
            {
                sourcePath = PathResolver.Resolve(sourcePath);
            }

            if (!File.Exists(sourcePath))
            {
                throw new Exception(StringTable.Get(41460) + sourcePath);
            }

            IconFile iconFile = ImageFactory.ExtractIcon(sourcePath, entry.GetIconIndex());
            string iconPath = null;

            if (iconFile != null)
            {
                iconPath = GetIconFilePath(entry.GetExtension());
                // Any previous icon file is removed before saving. The result stays null when
                // extraction yields nothing.
                if (File.Exists(iconPath))
                {
                    System.IO.File.Delete(iconPath);
                }
                iconFile.Save(iconPath);
            }
            return iconPath;
        }

        public static bool IsRegistered(string extension)
        {
            // Short-circuits, so the registry is queried only for cached extensions.
            return entries.Keys.Contains(extension) && RegisterHandler(extension);
        }

        /// <summary>
        /// Built-in extensions get a synthesized entry without touching the registry. Otherwise
        /// this returns null when the extension has no registry values.
        /// </summary>
        public static IconEntry FindEntry(string extension)
        {
            if (ExtensionRules.IsBuiltIn(extension))
            {
                IconEntry fileExtension = new IconEntry();
                fileExtension.SetExtension(extension);
                fileExtension.SetBuiltIn(true);
                return fileExtension;
            }

            var root = ColorRegistry.Root;
            var values = RegistryAccess.GetValueNames(new List<string> { extension }, root);

            if (values == null || values.Count == 0) return null;

            IconEntry info = new IconEntry();

            using (var reader = RegistryAccess.OpenReader(root))
            {
                // Each value overwrites the source path, so the last non-empty value wins. The
                // index is set only when a second part exists, otherwise it keeps an earlier or
                // default value.
                foreach (var keyValue in values)
                {
                    info.SetExtension(extension);
                    string jsonStr = RegistryAccess.ReadValue(reader, keyValue.Value);

                    if (!string.IsNullOrEmpty(jsonStr))
                    {
                        // Splits on the table separator S, so "pathS3" gives path "path" and index
                        // 3. int.Parse throws on a non-numeric index.
                        var valueStrArray = jsonStr.Split(new string[] { StringTable.Get(3080) }, StringSplitOptions.RemoveEmptyEntries);
                        if (valueStrArray != null && valueStrArray.Length > 1)
                        {
                            info.SetIconIndex(int.Parse(valueStrArray[1]));
                        }
                        info.SetSourcePath(valueStrArray[0]);
                    }
                }
            }
            return info;
        }

        /// <summary>
        /// Special icons bypass the cache; all others are looked up by the extension part at the
        /// given level.
        /// </summary>
        public static Icon GetIcon(string extension, int level)
        {
            if (HasIconFor(extension))
            {
                return GetSpecialIcon(extension);
            }
            return GetCachedIcon(System.IO.Path.GetExtension(extension), level);
        }

        /// <summary>
        /// Mirrors GetIconPath, falling back to the system file icon for the extension part.
        /// </summary>
        private static Icon GetSpecialIcon(string extension)
        {
            Icon icon = null;
            IconSource source = ExtensionLookup.Find(extension.ToLower());
            if (source != null)
            {
                icon = IconLoader.FromFile(((IconProvider)source).GetPath());
            }
            else
            {
                icon = IconLoader.GetFileIcon (Path.GetExtension(extension), false);
            }
            return icon;
        }

        /// <summary>
        /// A cache miss triggers one reload from file before giving up with null. The cached file
        /// must also exist and end with the icon suffix.
        /// </summary>
        private static Icon GetCachedIcon(string extension, int level)
        {
            if (!entries.Keys.Contains(extension))
            {
                LoadEntries();
            }
            if (!entries.Keys.Contains(extension)) return null;
            string path = GetIconFilePath(extension);
            if (File.Exists(path) && path.EndsWith(StringTable.Get(3086)))
            {
                IconFile iconFile = new FileIconLoader(StringTable.Get(41492));
                iconFile.Load(path);
                return ImageFactory.GetIcon(iconFile, level);
            }
            return null;
        }

        /// <summary>
        /// Reads registry values for every extension listed by the HandlerAttributes on ShellHost,
        /// without reading or changing the cache. Dictionary.Add throws if two handlers list the
        /// same extension.
        /// </summary>
        public static List<IconEntry> ReadDefaultEntries()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            var handlers = typeof(ShellHost).GetCustomAttributes(typeof(HandlerAttribute), true)
                .OfType<HandlerAttribute>().ToList();
            var root = ColorRegistry.Root;
            foreach (var handler in handlers)
            {
                var values = RegistryAccess.GetValueNames(handler.GetExtensions(), root);
                using (var reader = RegistryAccess.OpenReader(root))
                {
                    foreach (var pair in values)
                    {
                        string value = RegistryAccess.ReadValue(reader, pair.Value);
                        data.Add(pair.Key, value);
                    }
                }
            }
            List<IconEntry> result = new List<IconEntry>();
            foreach (var item in data)
            {
                IconEntry entry = new IconEntry();
                entry.SetExtension(item.Key);
                // Same layout as FindEntry: the path comes before the separator and the optional
                // icon index after it.
                var parts = item.Value.Split(new string[] { StringTable.Get(3080) }, StringSplitOptions.RemoveEmptyEntries);
                if (parts != null && parts.Length > 1)
                {
                    entry.SetIconIndex(int.Parse(parts[1]));
                }
                entry.SetSourcePath(parts[0]);
                result.Add(entry);
            }
            return result;
        }
    }
}
