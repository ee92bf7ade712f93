/*
 * An exception type that carries a message and optionally an inner exception. It is marked
 * serializable so it can travel through formatter-based serialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace AppExceptions;

[Serializable]
public class DllExpotrImportNorFoundException : System.Exception
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DllExpotrImportNorFoundException(string message)
        : base(message)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DllExpotrImportNorFoundException(string message, System.Exception innerException)
        : base(message, innerException)
    {
    }

    /// <summary>
    /// Rebuilds the exception from serialized data; the base constructor restores the message and
    /// the inner exception.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected DllExpotrImportNorFoundException(SerializationInfo info, StreamingContext ctxt)
        : base(info, ctxt)
    {
    }
}
