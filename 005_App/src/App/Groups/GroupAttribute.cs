/*
 * Tags a class with a category and reads it back by reflection. GetCategoryOrNone returns None
 * when a type carries no tag.
 */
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
        private ShellHandlers2.CategoryKind category;
        public GroupAttribute(ShellHandlers2.CategoryKind category)
        {
            SetCategory(category);
        }
        public static ShellHandlers2.CategoryKind GetCategoryOrNone(Type type)
        {
            // Passing true searches base classes too, so a subclass without its own attribute gets
            // its ancestor's category. The first match found is used.
            var group = (from c in type.GetCustomAttributes(typeof(GroupAttribute), true).OfType<GroupAttribute>() select c).FirstOrDefault();
            // A class explicitly tagged None looks the same to callers as an untagged one.
            return group == null ? ShellHandlers2.CategoryKind.None : group.GetCategory();
        }
        public ShellHandlers2.CategoryKind GetCategory()
        {
            return this.category;
        }
        private void SetCategory(ShellHandlers2.CategoryKind value)
        {
            this.category = value;
        }
    }
}
