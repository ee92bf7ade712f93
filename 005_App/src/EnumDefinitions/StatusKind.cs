namespace EnumDefinitions
{
  /// <summary>
  /// Backed by int so values cross the native boundary as 32-bit integers; zero is the only defined
  /// value.
  /// </summary>
  public enum StatusKind : int
  {
    None = 0,
  }
}
