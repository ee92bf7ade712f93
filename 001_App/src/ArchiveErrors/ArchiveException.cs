/*
 * Abstract base for archive errors: each constructor passes its message, inner exception or
 * serialization data to Exception, and the serialization overload lets derived types be restored
 * from serialized form.
 */
global using System;
global using System.Collections.Generic;
global using System.IO;
global using System.Linq;
global using System.Threading.Tasks;

namespace ArchiveErrors
{
    [Serializable]
    public abstract class ArchiveException : Exception
    {
        protected ArchiveException(string message) : base(message)
        {
        }

        protected ArchiveException(string message, Exception inner) : base(message, inner)
        {
        }

        protected ArchiveException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
