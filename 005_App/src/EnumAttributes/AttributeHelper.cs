/*
 * Finds an attribute of the requested type on the enum field named by the value. A value that
 * matches no single field, such as a combined flags value, yields null.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EnumAttributes;

public static class AttributeHelper
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static TAttribute GetEnumAttribute<TAttribute>(this Enum value)
        where TAttribute : Attribute => value
        .GetType()
        .GetMember(value.ToString())
        .FirstOrDefault()
        ?.GetCustomAttributes(typeof(TAttribute), false)
        .FirstOrDefault() as TAttribute;
}
