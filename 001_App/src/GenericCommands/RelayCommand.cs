namespace GenericCommands
{
    public class RelayCommand<T> : global::RelayCommand<T>
    {
        public RelayCommand(Action<T> execute) : base(execute) { }
    }
}
