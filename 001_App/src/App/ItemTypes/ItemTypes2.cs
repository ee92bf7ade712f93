/*
 * Exposes the two drop adorner types as fixed static Type values; the drop handler picks the
 * container type or the insert type during drag-over.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Utils;

namespace App.ItemTypes
{
    public class ItemTypes2
    {
        private static readonly Type s_ContainerType = typeof(ContainerDropAdorner);
        private static readonly Type s_InsertType = typeof(InsertDropAdorner);

        public static Type GetContainerType() => s_ContainerType;
        public static Type GetInsertType() => s_InsertType;
    }
}
