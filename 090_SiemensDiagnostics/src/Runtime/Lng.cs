namespace Siemens.Runtime
{
  using System.Globalization;

  /// <summary>
  /// The texts of the user interface in the user's language. A text is found by its section and
  /// key; the program ships no translations, so every text is its default (English) one.
  /// </summary>
  public static class Lng
  {
    /// <summary>
    /// The text sKey of section sSection in the current language; sDefault when it has none.
    /// </summary>
    public static string GetString(string sSection, string sKey, string sDefault)
    {
      return sDefault;
    }

    /// <summary>
    /// The language of the user interface as a Windows language id (e.g. 1033, 1031).
    /// </summary>
    /// <summary>
    /// The locale name of a Windows language id (e.g. 1031 gives "de-DE").
    /// </summary>
    public static string GetLocaleFromLanguageId(int iLngId)
    {
      return CultureInfo.GetCultureInfo(iLngId).Name;
    }

    public static int LngId
    {
      get { return CultureInfo.CurrentUICulture.LCID; }
    }
  }
}
