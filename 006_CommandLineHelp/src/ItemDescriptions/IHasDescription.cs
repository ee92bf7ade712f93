namespace ItemDescriptions
{
    /// <summary>
    /// An entry that carries the icon file it shows.
    /// </summary>
    public interface IHasDescription
    {
        void SetDescription(string description);
    }
}
