namespace App.Enums.Sources
{
    /// <summary>
    /// What fills the window background of a theme.
    /// </summary>
    public enum FillSource
    {
        None,
        Color,
        Image
    }
}
