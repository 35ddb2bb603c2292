namespace UIFrameworkServices
{
  /// <summary>
  /// Where a keyboard shortcut comes from.
  /// </summary>
  public enum StType { ContextualTab, RevitAPI }

  /// <summary>
  /// The category of command a keyboard shortcut runs.
  /// </summary>
  public enum ShortcutType { Ribbon, ExternalCommand, Unknown }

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
