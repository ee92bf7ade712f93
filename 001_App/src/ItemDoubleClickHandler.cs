/// <summary>
/// A command that runs the given action with the command parameter.
/// </summary>
public class ItemDoubleClickHandler : RelayCommand<object>
{
    public ItemDoubleClickHandler(Action<object> execute) : base(execute)
    {
    }
}
