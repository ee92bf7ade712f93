/*
 * Puts each item into a numbered group by the first character of its column value and turns group
 * numbers back into headings: group 0 for no value or empty text, group 1 for a first character
 * that is not a letter, and group 2 onward for letters. GetItemAttributes computes the number,
 * GetColumnText labels it, and CompareColumns orders groups by plain number, so the two fixed
 * groups sort before all letter groups.
 */
namespace AlphabetGrouping
{
/// <summary>
/// Groups items by the first letter of a column value.
/// </summary>
internal class AlphabetGroupComparer : ShellCallbacks.ShellFolderCallbacks
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal AlphabetGroupComparer(zr3ZjXTUhMG6UaR0MoJ.AutomationHost a, ColumnModel.ColumnHeader c)
      : base(a, c)
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override int GetItemAttributes(ShellIntegration.ShellExtension2 a)
    {
      ComVariantInterop.ComVariant value = new ComVariantInterop.ComVariant();
      value.VarType = OleAutomation.VarEnum.Empty;
      if (!a.TryGetItemValue(ref value, this.options))
        return 0;
      string str = App.NativeInterop.NativeHelpers.ReadBstrAndFree(ref value);
      if (str != null && !(str == string.Empty))
      {
        char ch = char.ToUpper(str[0]);
        if (char.IsLetter(ch))
          return (int) ch - 65 + 2;
        return 1;
      }
      return 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string GetColumnText(int a)
    {
      switch (a)
      {
        case 0:
          return ResourceStrings.StringLookup.WIT2yC6TF0m(1032);
        case 1:
          return ResourceStrings.StringLookup.WIT2yC6TF0m(4090);
        default:
          return ((char) (a + 65 - 2)).ToString();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override int CompareColumns(int a, int c)
    {
      return a.CompareTo(c);
    }
}
}
