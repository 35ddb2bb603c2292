using System;

namespace UIFrameworkServices
{
  /// <summary>
  /// Holds the text typed into the type search box and tells whether a type matches it.
  /// </summary>
  public static class TypeSearchTexts
  {
    /// <summary>
    /// The search box's text, set by the caller; null or empty matches everything.
    /// </summary>
    public static string SearchText { get; set; }

    /// <summary>
    /// True when there is no search text, or the text or the description (when not null) contains
    /// it, ignoring case.
    /// </summary>
    public static bool satisfySearch(string text, string description)
    {
      if (string.IsNullOrEmpty(SearchText))
        return true;
      return contains(text) || contains(description);
    }

    private static bool contains(string s)
    {
      return s != null && s.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0;
    }
  }
}
