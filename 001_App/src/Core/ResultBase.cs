using System.Runtime.CompilerServices;
using Results;

namespace Core
{
    /// <summary>
    /// Non-generic base so results of any T can be returned as one type, as InvokeAsyncBase does.
    /// </summary>
    public class ResultBase
    {
    }
}
