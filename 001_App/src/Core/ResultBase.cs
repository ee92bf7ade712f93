/*
 * Holds the success flag, code and message that Result<T> inherits.
 */
using System.Runtime.CompilerServices;
using Results;

namespace Core
{
    public class ResultBase
    {
        public bool IsSuccess { get; set; }

        public string Code { get; set; }

        public string Message { get; set; }
    }
}
