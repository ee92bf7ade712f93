namespace ColorBaseModels;

/// <summary>
/// Base of the colour models (ColorModels.NamedColor); it adds nothing of its own.
/// </summary>
public abstract class ColorBase
{
}
