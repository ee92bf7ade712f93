using System.Windows.Input;

/// <summary>
/// A command that runs the given action; it can always execute.
/// </summary>
public class RelayCommand : ICommand
{
    private readonly Action execute;

    public event EventHandler CanExecuteChanged;

    public RelayCommand(Action execute)
    {
        this.execute = execute;
    }

    public RelayCommand(Func<Task> execute)
    {
        this.execute = () => execute();
    }

    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter) => execute();

    public void Execute() => execute();
}

/// <summary>
/// A command that runs the given action with the command parameter.
/// </summary>
public class RelayCommand<T> : ICommand
{
    private readonly Action<T> execute;

    public event EventHandler CanExecuteChanged;

    public RelayCommand(Action<T> execute)
    {
        this.execute = execute;
    }

    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter) => execute((T)parameter);
}
