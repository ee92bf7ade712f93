/*
 * Class-level attribute holding a folder's registration settings. The constructor takes a required
 * name, a registration target and item flags. Optional flags, order, caption, info tip, label,
 * handler, verb and a keyed table of extra values are set through properties or SetExtra. The
 * constructor fills defaults before checking the name. Clone copies every field except the
 * extra-value table.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Interop.Visibility;

namespace Attributes
{
    [AttributeUsage(System.AttributeTargets.Class)]
    public class ShellFolderAttribute : Attribute
    {
        private ItemFlags attributes;

        private FolderFlags flags;
        private int order;
        private string caption;
        private string infoTip;
        private string name;
        private Interop.RootLocations.RegistrationTarget source;
        private string label;
        private Options.WindowFlags handler;
        private string verb;

        /// <summary>
        /// SetExtra adds or replaces entries by property name; a null key makes the Hashtable
        /// indexer throw.
        /// </summary>
        internal Hashtable extraData;

        public Options.WindowFlags Handler { get { return handler; } set { handler = value; } }

        public string Verb { get { return verb; } set { verb = value; } }

        public ItemFlags Attributes { get { return attributes; } set { attributes = value; } }

        public FolderFlags Flags { get { return flags; } set { flags = value; } }
        public int Order { get { return order; } set { order = value; } }
        public string Caption { get { return caption; } set { caption = value; } }
        public string InfoTip { get { return infoTip; } set { infoTip = value; } }
        public string Name
        {
            get { return name; }
            set
            {
                // Null or empty throws, so once the attribute exists its name can be changed but
                // never cleared.
                if (value == null || value == "")
                {
                    throw new System.ArgumentException();
                }
                name = value;
            }
        }
        public string Label
        {
            get { return label; }
            set
            {
                // Same rule as Name: a label can only be replaced by a non-empty string, even
                // though the constructor starts it as empty.
                if (value == null || value == "")
                {
                    throw new System.ArgumentException();
                }
                label = value;
            }
        }
        public Interop.RootLocations.RegistrationTarget Source { get { return source; } set { source = value; } }

        public ShellFolderAttribute(string name, Interop.RootLocations.RegistrationTarget source, ItemFlags attributes)
        {
            // With only the constructor arguments given, order is -1 and caption, info tip and
            // label are empty strings.
            order = -1;
            caption = string.Empty;
            infoTip = string.Empty;
            label = string.Empty;
            extraData = new Hashtable();
            // Same null-or-empty rule as the Name setter, but with a message, and checked before
            // source, name or attributes are stored.
            if (name == null || name == string.Empty)
            {
                throw new System.ArgumentException("Name is Invalid (Null or Empty)");
            }
            this.source = source;
            this.name = name;
            this.attributes = attributes;
        }

        public void SetExtra(string propertyName, object propertyValue)
        {
            extraData[propertyName] = propertyValue;
        }

        public ShellFolderAttribute Clone()
        {
            // Going through the constructor re-checks the name and gives the copy its own new,
            // empty extra-data table; entries added with SetExtra are not carried over.
            ShellFolderAttribute attr = new ShellFolderAttribute(this.name, this.source, this.attributes);
            attr.flags = this.flags;
            attr.order = this.order;
            attr.caption = this.caption;
            attr.infoTip = this.infoTip;
            attr.label = this.label;
            attr.handler = this.handler;
            attr.verb = this.verb;
            return attr;
        }
    }
}
