/*
 * Holds the culture in effect before a locale change and the one that replaces it.
 */
using System.Globalization;

namespace NetControlLibrary
{
  public class LocaleChangeArgs
  {
    public LocaleChangeArgs()
    {
    }

    public CultureInfo OldLocale { get; set; }
    public CultureInfo NewLocale { get; set; }
  }
}
