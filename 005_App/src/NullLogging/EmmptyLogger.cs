/*
 * Implements the logging interface with methods that discard their message, so a list holding it
 * writes nothing through it.
 */
using LoggingAbstractions;
using System.Runtime.CompilerServices;

namespace NullLogging;

#pragma warning disable IDE0060

internal class EmmptyLogger : IFileOperations
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Error(string message)
    {
        return;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Delete(string message)
    {
        return;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Move(string message)
    {
        return;
    }
}
