using System;
using System.Threading.Tasks;

namespace CommandWrappers
{
    public class RelayCommand : global::RelayCommand
    {
        public RelayCommand(Action execute) : base(execute) { }

        public RelayCommand(Func<Task> execute) : base(execute) { }
    }
}
