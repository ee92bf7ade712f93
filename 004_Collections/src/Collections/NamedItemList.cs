/*
 * Keeps a list of ListItem entries looked up by name without regard to case, plus an optional
 * selected entry stored as an index, with -1 meaning none. Each name lookup lowercases both sides
 * and takes the first match. RemoveByName moves the stored index so that it still points at the
 * same entry. Load tries a binary reader, then a text reader, then an alternate reader, and
 * selects the first entry afterwards. Save picks a writer from the ListFormat value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Collections {
    [Author("Doe, Jane")]
    [DefaultMember("Item")]
    public class NamedItemList : List<ListItem> {
        private Int32 selectedIndex;
    
        public NamedItemList() : base() {
            selectedIndex = -1;
        }

        public NamedItemList(IEnumerable<ListItem> items) : base() {
            selectedIndex = -1;

            AddRange(items);
        }

        /// <summary>
        /// The added item is then selected, so a list built this way starts with index 0 selected.
        /// </summary>
        public NamedItemList(ListItem item) : base() {
            selectedIndex = -1;

            Add(item);

            SelectedName = item.Name;
        }

        public int SelectedIndex {
            get {
                return selectedIndex;
            }

            set {
                // Only values at or above Count are rejected. A negative value is stored as given,
                // and SelectedName then reads it as no selection.
                if (value >= Count) {
                    throw new ArgumentOutOfRangeException("Value of SelectedIndex is greater than Count.");
                }

                selectedIndex = value;
            }
        }

        public string SelectedName {
            get {
                // For example, -1 or an index left past the end after items were removed directly
                // returns null instead of throwing.
                if (selectedIndex < 0 || selectedIndex >= Count) {
                    return null;
                }

                return this[selectedIndex].Name;
            }

            set {
                if (value == null) {
                    throw new ArgumentNullException("Value of SelectedName is null.");
                }

                // The first entry whose name matches without regard to case is selected. If
                // nothing matches, the exception below leaves the previous selection unchanged.
                for (Int32 i = 0; i < Count; i++) {
                    if (this[i].Name.ToLower() == value.ToLower()) {
                        selectedIndex = i;
                        return;
                    }
                }

                throw new InvalidDataException("Value of SelectedName is not valid.");
            }
        }

        public String[] GetNames() {
            List<String> names = new List<String>();

            foreach (ListItem entry in this) {
                names.Add(entry.Name);
            }

            return names.ToArray();
        }

        /// <summary>
        /// Returns null when no entry matches. Only the first match is found if several names
        /// differ only in case.
        /// </summary>
        public ListItem GetByName(String name) {
            for (Int32 i = 0; i < Count; i++) {
                if (this[i].Name.ToLower() == name.ToLower()) {
                    return this[i];
                }
            }

            return null;
        }

        public ListItem AddByName(String name) {
            // The check ignores case, so "Foo" blocks adding "foo". Add and AddRange do not make
            // this check.
            if (ContainsName(name)) {
                throw new DuplicateItemException();
            }

            ListItem entry = new ListItem(name);

            Add(entry);

            return entry;
        }

        public void RemoveByName(String name) {
            if (name == null) {
                throw new ArgumentNullException("name");
            }

            Int32 i = IndexOfName(name);

            // Removing a name that is not present does nothing. After a removal the selected index
            // follows its entry, or is cleared when the selected entry itself is removed.
            if (i == -1) {
                return;
            }

            RemoveAt(i);

            // For example, with entry 3 selected, removing entry 1 shifts the list down, so the
            // selection becomes 2.
            if (i < selectedIndex) {
                selectedIndex--;
            } else if (i == selectedIndex) {
                selectedIndex = -1;
            }
        }

        public Boolean ContainsName(String name) {
            if (name == null) {
                throw new ArgumentNullException("name");
            }

            if (IndexOfName(name) == -1) {
                return false;
            }

            return true;
        }

        public Int32 IndexOfName(String name) {
            if (name == null) {
                throw new ArgumentNullException("name");
            }

            for (int i = 0; i < Count; i++) {
                if (this[i].Name.ToLower() == name.ToLower()) {
                    return i;
                }
            }

            return -1;
        }

        public void LoadFile(String path) {
            using (FileStream s = new FileStream(path, FileMode.Open, FileAccess.Read)) {
                Load(s);
            }
        }

        public void Load(Stream stream) {
            BinaryListFormat binary = new BinaryListFormat();
            IListFormat format = binary;

            // The first reader whose CanRead accepts the stream is used, so the order of these
            // checks decides the format.
            if (format.CanRead(stream)) {
                // For a binary stream only the first item read is kept. With no selection, the
                // whole list is replaced by that item renamed "Icon 1". With a selection, only the
                // selected entry is replaced and it keeps its old name.
                if (selectedIndex == -1) {
                    Clear();

                    Add(format.Read(stream)[0]);

                    this[0].Name = "Icon 1";
                } else {
                    String name = this[selectedIndex].Name;

                    this[selectedIndex] = format.Read(stream)[0];

                    this[selectedIndex].Name = name;
                }
            } else {
                format = new TextListFormat();

                if (format.CanRead(stream)) {
                    ReplaceWith(format.Read(stream));
                } else {
                    format = new AlternateListFormat();

                    if (format.CanRead(stream)) {
                        ReplaceWith(format.Read(stream));
                    } else {
                        throw new UnknownFormatException();
                    }
                }
            }

            // Every successful load ends here and resets the selection to the first entry, or to
            // none if the list is empty. This overrides the index that ReplaceWith copied.
            SelectedIndex = Count > 0 ? 0 : -1;
        }

        public void SaveFile(String path, ListFormat format) {
            using (FileStream s = new FileStream(path, FileMode.Create, FileAccess.ReadWrite)) {
                Save(s, format);
            }
        }

        public void Save(Stream stream, ListFormat format) {
            switch (format) {
                case ListFormat.Icon:
                    // The Icon format needs a selected entry. The other two writers run without
                    // one.
                    if (selectedIndex == -1) {
                        throw new NoSelectionException();
                    }

                    BinaryListFormat i = new BinaryListFormat();
                    i.Write(this, stream);

                    break;
                case ListFormat.IndividualCursors:
                    TextListFormat c = new TextListFormat();
                    c.Write(this, stream);

                    break;
                case ListFormat.UnifiedCursors:
                    AlternateListFormat u = new AlternateListFormat();
                    u.Write(this, stream);

                    break;
                case ListFormat.Unknown:
                case ListFormat.ColorScheme:
                case ListFormat.Palette:
                case ListFormat.ShellPalette:
                    throw new NotSupportedException("Cannot save Unknown, ColorScheme, Palette or ShellPalette formats. Use other overloads for that.");
                default:
                    throw new NotSupportedException("Provided value for Format is not a valid option.");
            }
        }

        private void ReplaceWith(NamedItemList other) {
            // The other list's index is copied as is and is not checked against its count.
            selectedIndex = other.selectedIndex;

            Clear();
            AddRange(other);
        }
    }
}
