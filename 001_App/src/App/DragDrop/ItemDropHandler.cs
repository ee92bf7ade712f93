/*
 * Decides whether dragged data may be dropped on a target and carries out the drop on the
 * underlying lists. DragOver uses CanDrop and IsCopyDrop to set the effect to Copy or Move and
 * chooses a container or insert adorner type from ItemTypes2. Drop fixes up the insert index,
 * removes moved items from the source list, and inserts them into the target list, cloning where
 * the effects include Copy or Link. AsEnumerable turns single items and collections into one
 * sequence for both paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using App.ItemTypes;
using Utils;

namespace App.DragDrop
{
    public class ItemDropHandler : DefaultDropHandler
    {
        /// <summary>
        /// Copy is chosen when the configured copy key state is nonzero and currently held, or when
        /// that configured state includes the left mouse button; drags from headered controls or
        /// list box items never copy.
        /// </summary>
        public static bool IsCopyDrop(IDropInfo dropInfo)
        {
            if (dropInfo == null || dropInfo.DragInfo == null) return false;

            return 
                ((dropInfo.DragInfo.DragDropCopyKeyState != 0 && dropInfo.KeyStates.HasFlag(dropInfo.DragInfo.DragDropCopyKeyState)) ||
                (dropInfo.DragInfo.DragDropCopyKeyState.HasFlag(DragDropKeyStates.LeftMouseButton))) &&
                !(dropInfo.DragInfo.VisualSource is HeaderedContentControl) &&
                !(dropInfo.DragInfo.VisualSource is HeaderedItemsControl) &&
                !(dropInfo.DragInfo.VisualSource is ListBoxItem);
        }

        public virtual void DragOver(IDropInfo dropInfo)
        {
            if (!CanDrop(dropInfo)) return;

            dropInfo.Effects = IsCopyDrop(dropInfo) ? DragDropEffects.Copy : DragDropEffects.Move;

            // Shift over a tree view item selects the container adorner; otherwise the insert
            // adorner is used.
            bool forceCopyInSameCollection = dropInfo.ModifierKeyStates.HasFlag(DropKeyStates.ShiftKey) && dropInfo.VisualTargetItem is TreeViewItem;

            dropInfo.TargetAdornerType = forceCopyInSameCollection ? ItemTypes2.GetContainerType() : ItemTypes2.GetInsertType();
        }

        public virtual void Drop(IDropInfo dropInfo)
        {
            if (dropInfo == null || dropInfo.DragInfo == null) return;

            // The result is always the unfiltered index, because when the two differ the
            // unfiltered one is taken and when they match they are equal.
            int insertIndex = dropInfo.InsertIndex != dropInfo.UnfilteredInsertIndex ? dropInfo.UnfilteredInsertIndex : dropInfo.InsertIndex;
            
            var targetItemsControl = dropInfo.VisualTarget as ItemsControl;
            if (targetItemsControl != null)
            {
                var editableCollectionView = targetItemsControl.Items as IEditableCollectionView;
                if (editableCollectionView != null)
                {
                    var newItemPlaceholderPosition = editableCollectionView.NewItemPlaceholderPosition;
                    // Keeps insertions off the new-item placeholder: with it at the start, index 0
                    // becomes 1; with it at the end, an index equal to Items.Count drops by one.
                    if (newItemPlaceholderPosition == NewItemPlaceholderPosition.AtBeginning && insertIndex == 0)
                    {
                        ++insertIndex;
                    }
                    else if (newItemPlaceholderPosition == NewItemPlaceholderPosition.AtEnd && insertIndex == targetItemsControl.Items.Count)
                    {
                        --insertIndex;
                    }
                }
            }

            IList destinationList = dropInfo.TargetCollection.TryGetList();
            // The items are copied into a list, so the removal loop and the insert loop walk the
            // same fixed items; null entries are dropped by OfType.
            var data = AsEnumerable(dropInfo.Data).OfType<object>().ToList();

            if (!IsCopyDrop(dropInfo))
            {
                var originalCollection = dropInfo.DragInfo.SourceCollection.TryGetList();
                if (originalCollection != null)
                {
                    foreach (var o in data)
                    {
                        var index = originalCollection.IndexOf(o);
                        if (index != -1)
                        {
                            // Example: moving the item at index 1 to insert index 4 of the same
                            // list shifts later items left, so the index becomes 3.
                            originalCollection.RemoveAt(index);

                            //when removing the source item from the same observable collection, apply index correction
                            if (destinationList != null && object.Equals(originalCollection, destinationList) && index < insertIndex)
                            {
                                insertIndex--;
                            }
                        }
                    }
                }
            }

            if (destinationList != null)
            {
                var tabControl = dropInfo.VisualTarget as TabControl;
                // This applies to every target: with Copy or Link effects, ICloneable items are
                // cloned, and other items are inserted as the same instance.
                bool isTabControlCopyOperation = dropInfo.Effects.HasFlag(DragDropEffects.Copy) || dropInfo.Effects.HasFlag(DragDropEffects.Link);
                foreach (var o in data)
                {
                    var obj2Insert = o;
                    if (isTabControlCopyOperation)
                    {
                        ICloneable cloneable = o as ICloneable;
                        if (cloneable != null)
                        {
                            obj2Insert = cloneable.Clone();
                        }
                    }

                    // Post-increment inserts several items consecutively in their drag order.
                    destinationList.Insert(insertIndex++, obj2Insert);

                    if (tabControl != null)
                    {
                        // The new tab's container gets its template applied before the tab is
                        // selected.
                        var tabItem = tabControl.ItemContainerGenerator.ContainerFromItem(obj2Insert) as TabItem;
                        tabItem?.ApplyTemplate();
                        tabControl.SetSelectedItem(obj2Insert);
                    }
                }
            }
        }

        /// <summary>
        /// Rejects null info, drops from another document, and Shift-drops of a tree item onto
        /// itself. When the source and target collections are the same, the drop is allowed if that
        /// collection resolves to a list. Otherwise the target must be non-null and
        /// element-compatible, and must not be nested inside the dragged item.
        /// </summary>
        public static bool CanDrop(IDropInfo dropInfo)
        {
            if (dropInfo == null || dropInfo.DragInfo == null) return false;

            if (!dropInfo.IsSameDocument) return false;

            if (dropInfo.ModifierKeyStates.HasFlag(DropKeyStates.ShiftKey) && dropInfo.VisualTargetItem is TreeViewItem && dropInfo.VisualTargetItem == dropInfo.DragInfo.VisualSourceItem) return false;

            if (dropInfo.DragInfo.SourceCollection == dropInfo.TargetCollection)
            {
                return dropInfo.TargetCollection.TryGetList() != null;
            }

            if (dropInfo.TargetCollection == null) return false;

            return IsCompatibleCollection(dropInfo.TargetCollection, dropInfo.Data) && 
                !IsItemContainerOf(dropInfo.VisualTargetItem, dropInfo.DragInfo.VisualSourceItem);
        }

        public static IEnumerable AsEnumerable(object data)
        {
            var collection = data as IEnumerable;
            // Strings are treated as one item, so "abc" yields one element, not three characters;
            // null yields a single null element.
            return (collection != null && !(data is string)) ? collection : Enumerable.Repeat(data, 1);
        }

        protected static bool IsItemContainerOf(UIElement targetItem, UIElement sourceItem)
        {
            // Walks up the chain of owning items controls from the target; a match with the source
            // item means the target lies inside it.
            var parent = ItemsControl.ItemsControlFromItemContainer(targetItem);
            while (parent != null)
            {
                if (parent == sourceItem) return true;
                parent = ItemsControl.ItemsControlFromItemContainer(parent);
            }
            return false;
        }

        protected static bool IsCompatibleCollection(IEnumerable enumerable, object data)
        {
            // Collects T from every IEnumerable<T> the collection's type implements; an
            // ObservableCollection<string> yields string.
            var ienumerableInterfaces = enumerable.GetType().FindInterfaces((t, o) => 
                t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>), null).Select(i => i.GetGenericArguments().Single());

            if (ienumerableInterfaces.Count() > 0)
            {
                var dataType = AsEnumerable(data).TryGetElementType();
                // The data's element type must be assignable to at least one of those T values.
                return ienumerableInterfaces.Any(t => t.IsAssignableFrom(dataType));
            }

            //only allow drop on lists
            return enumerable is IList;
        }
    }
}
