using System;

namespace Annotations
{
    [AttributeUsage(AttributeTargets.Class)]
    public class GroupAttribute : Attribute
    {
        /// <summary>
        /// Only set by the one-argument constructor and never read here.
        /// </summary>
        private string ServiceName;

        public GroupAttribute()
        {
        }

        public GroupAttribute(string ServiceName)
        {
            this.ServiceName = ServiceName;
        }
    }
}
