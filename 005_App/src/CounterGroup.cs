using System.Runtime.InteropServices;

/// <summary>
/// Three CounterSets inline, which makes thirty-six bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
struct CounterGroup
{
    public CounterSet Primary;
    public CounterSet Secondary;
    public CounterSet Tertiary;
}
