using LicenseHelper;

/// <summary>
/// This computer, named by the machine code the licence server knows it by.
/// </summary>
public class LocalMachine
{
    private static readonly LocalMachine current = new LocalMachine();

    public static LocalMachine GetCurrent() => current;

    public string GetMachineId() => UpdateStore.GetMachineCode();
}
