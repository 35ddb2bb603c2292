namespace UIFrameworkServices
{
  public class KeyboardShortcutService
  {
    /// <summary>
    /// Maps a shortcut source to its category; every source not listed here falls through to
    /// Unknown.
    /// </summary>
    public static ShortcutType getShortcutType(StType stType)
    {
      switch (stType)
      {
        case StType.ContextualTab:
          return ShortcutType.Ribbon;
        case StType.RevitAPI:
          return ShortcutType.ExternalCommand;
        default:
          return ShortcutType.Unknown;
      }
    }
  };
}
