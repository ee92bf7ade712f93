namespace ItemArguments
{
    /// <summary>
    /// An entry that carries the name of the style (menu item) that made it.
    /// </summary>
    public interface IHasArguments
    {
        void SetArguments(string arguments);

        void SetStyleValue(string style);
    }
}
