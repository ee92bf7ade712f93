using System.Collections;
using System.Linq;

namespace App.DragDrop.Contracts
{
    /// <summary>
    /// Wraps several dragged items into one data object.
    /// </summary>
    public static class DataObjectFactory
    {
        public static object Create(IEnumerable items) => items.Cast<object>().ToList();
    }
}
