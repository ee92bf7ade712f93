/*
 * Wraps a menu group tree for WPF binding. Building from an IconSource recursively creates one
 * MenuGroup per source child, numbers the children from 1, places them one level deeper and links
 * each back to its parent. ToData walks the same tree the other way and returns a fresh IconSource
 * graph. The Children setter hooks the collection's change event, so the count shown in
 * DispalyGroupName is recomputed on every add or remove. Several setters raise property-change
 * notices keyed by strings from StringTable.
 */
using CyneBex.Common.Models;
using MenuIcons;
using ResourceStrings;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using TreeItems;

namespace GroupItems
{
    public class MenuGroup : MenuNode
    {
        private FlagSet groupStyleType;

        private EditMode statue;

        /// <summary>
        /// Back-link that CopyData sets on each child it builds; ToData does not write it out.
        /// </summary>
        private MenuGroup parent;

        private ObservableCollection<MenuGroup> children;

        private bool vipEffect;

        private string displayGroupName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuGroup()
        {
        }

        /// <summary>
        /// The base default constructor runs first (IsEnable true, ItemHeight 30, ImageWidth 24),
        /// then CopyData fills this node and its whole subtree, with b as this node's level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuGroup(IconSource a, int b)
        {
            CopyData(a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CopyData(IconSource a, int b)
        {
            // The base copy sets Name, level, icon, Id and IsEnable. Index is not read from a, so
            // a root keeps Index 0 unless the caller sets it.
            base.CopyData(a, b);
            // When the source has no child list, Children is left untouched, and DispalyGroupName
            // is not computed on this path.
            if (a.GetChildren() != null)
            {
                // Assigning through the setter attaches OnChildrenChanged before any Add, so each
                // Add below recomputes DispalyGroupName. With 3 children it ends as Name, the
                // first StringTable piece, "3" and the second piece.
                Children = new ObservableCollection<MenuGroup>();
                // Children are numbered from 1 in source order and sit one level below this node.
                // For example, a level 0 parent gives children Index 1, 2 and 3 at level 1, and
                // the recursion repeats this down the tree.
                int num = 1;
                foreach (IconSource item in a.GetChildren())
                {
                    ObservableCollection<MenuGroup> list = Children;
                    MenuGroup child = new MenuGroup(item, b + 1);
                    child.SetParent(this);
                    child.Index = num;
                    list.Add(child);
                    num++;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IconSource ToData()
        {
            IconSource iconSource = new IconSource();
            // Only one of path or color is written, chosen by IconType; when IconType is neither,
            // both stay unset.
            if (IconType == IconType.Image)
            {
                iconSource.SetIconPath(IconPath);
                iconSource.SetIconColor(null);
            }
            else if (IconType == IconType.Color)
            {
                iconSource.SetIconPath(null);
                iconSource.SetIconColor(IconColor);
            }
            iconSource.SetIndex(Index);
            iconSource.SetId(Id);
            iconSource.SetName(Name);
            iconSource.SetIsEnable(IsEnable);
            // GroupStyleType is written out here, although CopyData does not read it back from a.
            iconSource.SetGroupStyleType(GroupStyleType);
            // Children are emitted only when a collection exists: null children stay null, while
            // an empty collection gives an empty list.
            if (Children != null)
            {
                iconSource.SetChildren(new List<IconSource>());
                foreach (MenuGroup child in Children)
                {
                    iconSource.GetChildren().Add(child.ToData());
                }
            }
            return iconSource;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuGroup GetParent()
        {
            return parent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetParent(MenuGroup a)
        {
            parent = a;
        }

        public ObservableCollection<MenuGroup> Children
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return children;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                children = value;
                // Removing before adding keeps at most one subscription when the same collection
                // is assigned again.
                Children.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnChildrenChanged);
                Children.CollectionChanged += new NotifyCollectionChangedEventHandler(OnChildrenChanged);
                // Recomputes right away, so the shown count matches the new collection even before
                // it changes.
                UpdateDisplayGroupName();
            }
        }

        public override ImageSource Image
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (image != null)
                {
                    return image;
                }
                // A node with no image from SetImage asks MenuIconMapper on each read, and the
                // result is not stored.
                return MenuIconMapper.GetMenuItemImage(this);
            }
        }

        public FlagSet GroupStyleType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return groupStyleType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                groupStyleType = value;
                OnPropertyChanged(StringTable.GetString(26436));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuGroup Clone()
        {
            // MemberwiseClone is shallow: the copy shares Children, parent and image, and handlers
            // on the shared collection still call the original's OnChildrenChanged.
            return base.MemberwiseClone() as MenuGroup;
        }

        public EditMode Statue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return statue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                statue = value;
                OnPropertyChanged(StringTable.GetString(26468));
            }
        }

        /// <summary>
        /// Plain flag with no change notice, so bindings do not see updates made after they first
        /// read it.
        /// </summary>
        public bool VipEffect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return vipEffect;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                vipEffect = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnChildrenChanged(object a, NotifyCollectionChangedEventArgs b)
        {
            UpdateDisplayGroupName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateDisplayGroupName()
        {
            int num = 0;
            if (Children != null)
            {
                num = Children.Count();
            }
            // Name is read at call time, so a rename alone leaves this text unchanged until
            // Children is replaced or altered.
            DispalyGroupName = Name + StringTable.GetString(26484) + num.ToString() + StringTable.GetString(26492);
        }

        public string DispalyGroupName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return displayGroupName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                displayGroupName = value;
                OnPropertyChanged(StringTable.GetString(26500));
            }
        }

        /// <summary>
        /// Reads always give true. The setter discards its value and only raises a change notice.
        /// </summary>
        public bool ImageBingding
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                OnPropertyChanged(StringTable.GetString(26536));
            }
        }
    }
}
