using System;
using System.Linq;

namespace App.Groups
{
    /// <summary>
    /// Decorates a class with the category it belongs to.
    /// </summary>
    /// <seealso cref="System.Attribute"/>
    public class GroupAttribute : Attribute
    {
        private KfgvkYO1myaXSWlNB9N.CategoryKind category;
        /// <summary>
        /// Without AttributeUsage this attribute may be placed on any target, though lookup only
        /// reads it from types.
        /// </summary>
        public GroupAttribute(KfgvkYO1myaXSWlNB9N.CategoryKind category)
        {
            SetCategory(category);
        }
        public static KfgvkYO1myaXSWlNB9N.CategoryKind GetCategoryOrNone(Type type)
        {
            // Inherited attributes count, so a subclass belongs to its base class group unless it
            // declares its own.
            var group = (from c in type.GetCustomAttributes(typeof(GroupAttribute), true).OfType<GroupAttribute>() select c).FirstOrDefault();
            // Types without a group report None rather than null.
            return group == null ? KfgvkYO1myaXSWlNB9N.CategoryKind.None : group.GetCategory();
        }
        public KfgvkYO1myaXSWlNB9N.CategoryKind GetCategory()
        {
            return this.category;
        }
        private void SetCategory(KfgvkYO1myaXSWlNB9N.CategoryKind value)
        {
            this.category = value;
        }
    }
}
