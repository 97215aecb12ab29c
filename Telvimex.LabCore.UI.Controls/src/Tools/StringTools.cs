using System;

namespace Telvimex.LabCore.UI.Controls.Tools
{
  /// <summary>
  /// Extensions methods for strings.
  /// </summary>
  public static class StringTools
  {
    /// <summary>
    /// Extensions method that validates if the string starts with the prefix ignoring case.
    /// </summary>
    /// <param name="text">the string to validate.</param>
    /// <param name="prefix">the prefix to search.</param>
    /// <returns>true if the string starts with the string ignoring string case.</returns>
    public static bool StartsWithIgnoreCase(this string text, string prefix)
    {
      // A null text returns false instead of throwing, but a null prefix still throws. The
      // comparison uses the current culture, so the result can differ between cultures.
      return text != null && text.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase);
    }
  }
}
