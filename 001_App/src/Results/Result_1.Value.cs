using System.Runtime.CompilerServices;

namespace Results
{
    public partial class Result<T>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result(T value)
        {
            IsSuccess = true;
            Value = value;
        }
    }
}
