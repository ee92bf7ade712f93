using System.Windows.Input;

/// <summary>
/// A command that runs the given action, with or without the command parameter; it can always
/// execute.
/// </summary>
public class RelayCommand : ICommand
{
    private readonly Action<object> execute;

    public event EventHandler CanExecuteChanged;

    public RelayCommand(Action execute)
    {
        this.execute = parameter => execute();
    }

    public RelayCommand(Func<Task> execute)
    {
        this.execute = parameter => execute();
    }

    public RelayCommand(Action<object> execute)
    {
        this.execute = execute;
    }

    public RelayCommand(Func<object, Task> execute)
    {
        this.execute = parameter => execute(parameter);
    }

    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter) => execute(parameter);

    public void Execute() => execute(null);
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
