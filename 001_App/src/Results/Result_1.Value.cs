using System.Runtime.CompilerServices;

namespace Results
{
    public partial class Result<T>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result(T value)
        {
            Value = value;
        }
    }
}
