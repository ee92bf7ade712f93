using System;
using System.Threading.Tasks;

namespace Scheduling
{
    public class DelayedRunner
    {
        public static Task RunDelayed(Action action, int delay)
        {
            return Task.Delay(delay).ContinueWith(_ => action());
        }
    }
}
