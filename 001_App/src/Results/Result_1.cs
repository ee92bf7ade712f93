using System.Runtime.CompilerServices;
using Core;

namespace Results
{
    public partial class Result<T> : ResultBase
    {
        private T resultValue;

        /// <summary>
        /// 将T隐式转换为结果对象
        /// </summary>
        /// <param name="value">结果值</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator Result<T>(T value)
        {
            // Lets a plain T be returned where Result<T> is expected, as a success with no code or
            // message.
            return new Result<T>(value);
        }
        /// <summary>
        /// 自定义返回值类型
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator T(Result<T> result)
        {
            // A null result throws NullReferenceException here, since Value is read without a
            // check.
            return result.Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result(bool isSuccess, string code, string message, T value)
        {
            IsSuccess = isSuccess;
            Code = code;
            Message = message;
            Value = value;
        }
        /// <summary>
        /// 结果值
        /// </summary>
        public T Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return resultValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                resultValue = value;
            }
        }
    }
}
