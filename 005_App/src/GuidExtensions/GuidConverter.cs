/*
 * Formats a Guid as 32 hex digits in hyphenated groups enclosed in braces.
 */
using System;
using System.Runtime.CompilerServices;

namespace GuidExtensions;

public static class GuidConverter
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string ToFormattedString(this Guid value) => value.ToString("B");
}
