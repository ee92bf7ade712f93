/*
 * Represents a node of the system-menu tree. It is built through MenuNode's data constructor and
 * turned back into IconSource by ToData. Unlike MenuGroup, it does not override CopyData, so
 * building from data fills only this node, and the caller must fill Children and the SetParent
 * links. ToData also writes icon files: color icons go through IconFileWriter, and an item with
 * neither path nor color gets a default icon saved in the icon folder under its Id.
 */
using CyneBex.Common.Models;
using IconResources;
using MenuIcons;
using ResourceStrings;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using TreeItems;

namespace SystemItems
{
    public class SystemMenuItem : MenuNode
    {
        /// <summary>
        /// Int flag whose setter raises its notice through the expression-based notifier rather
        /// than a string key.
        /// </summary>
        private int isSystemMenu;

        private SystemMenuItem parent;

        private ObservableCollection<SystemMenuItem> children;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SystemMenuItem()
        {
        }

        /// <summary>
        /// Delegates to MenuNode, which sets the defaults and copies name, level, icon, Id and
        /// IsEnable; children of a are not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SystemMenuItem(IconSource a, int b)
            : base(a, b)
        {
        }

        public int IsSystemMenu
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isSystemMenu;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isSystemMenu = value;
                RaisePropertyChanged(() => IsSystemMenu);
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
                return MenuIconMapper.GetSystemMenuItemImage(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SystemMenuItem GetParent()
        {
            return parent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetParent(SystemMenuItem a)
        {
            parent = a;
        }

        public virtual ObservableCollection<SystemMenuItem> Children
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return children;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // No change notice and no collection hook here, unlike MenuGroup.
                children = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IconSource ToData()
        {
            IconSource iconSource = new IconSource();
            if (IconType == IconType.Image)
            {
                iconSource.SetIconPath(IconPath);
                iconSource.SetIconColor(null);
            }
            else if (IconType == IconType.Color)
            {
                iconSource.SetIconPath(null);
                iconSource.SetIconColor(IconColor);
                // Serializing a color item also writes that color's icon file as a side effect.
                IconFileWriter.WriteColorIcon(IconColor);
            }
            // This check runs apart from IconType: when neither path nor color is set, a default
            // icon file is written. Id 1 and Id 2 pick their own icons, while any other Id leaves
            // icon null and still calls SaveIcon. For example, Id 2 saves GetSecondSystemIcon to
            // the icon folder under "2" plus the StringTable suffix.
            if (IconPath == null && IconColor == null)
            {
                Icon icon = null;
                switch (Id)
                {
                    case 1:
                        icon = DefaultIcons.GetFirstSystemIcon();
                        break;
                    case 2:
                        icon = DefaultIcons.GetSecondSystemIcon();
                        break;
                }
                string path = Path.Combine(AppPathProvider.GetIconFolder(), Id.ToString() + StringTable.GetString(10822));
                IconFileWriter.SaveIcon(icon, path);
            }
            iconSource.SetId(Id);
            iconSource.SetName(Name);
            iconSource.SetIsEnable(IsEnable);
            // Index comes from the node, and the output's child order follows the order of the
            // Children collection.
            iconSource.SetIndex(Index);
            if (Children != null)
            {
                iconSource.SetChildren(new List<IconSource>());
                foreach (SystemMenuItem child in Children)
                {
                    iconSource.GetChildren().Add(child.ToData());
                }
            }
            return iconSource;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SystemMenuItem Clone()
        {
            // Shallow copy: Children, parent and image references are shared with the original.
            return base.MemberwiseClone() as SystemMenuItem;
        }
    }
}
