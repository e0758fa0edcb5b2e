using System.Globalization;

namespace NetHubControls
{
  /// <summary>
  /// Carries the culture before and after a locale change.
  /// </summary>
  public class LocaleChangeArgs
  {
    #region properties
    /// <summary>
    /// Returns the old locale associated with this object.
    /// </summary>
    public CultureInfo OldLocale{ get; set; }
    /// <summary>
    /// Returns the new locale associated with this object.
    /// </summary>
    public CultureInfo NewLocale{ get; set; }
    #endregion
  }
}
