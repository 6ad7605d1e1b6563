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
    /// The locale name of a language code (e.g. "D" gives "de-DE"); "en-US" for a code not known.
    /// </summary>
    public static string GetLocaleFromLanguageId(string sLngId)
    {
      for (int i = 0; i < s_languages.GetLength(0); i++)
        if (s_languages[i, 0] == sLngId)
          return s_languages[i, 1];
      return "en-US";
    }

    /// <summary>
    /// The client's language code ("D", "EN", "F", ..., "BR" for Brazilian Portuguese) of the user
    /// interface's culture; "EN" when it has none.
    /// </summary>
    public static string LngId
    {
      get
      {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        for (int i = 0; i < s_languages.GetLength(0); i++)
          if (s_languages[i, 1] == culture.Name)
            return s_languages[i, 0];
        for (int i = 0; i < s_languages.GetLength(0); i++)
          if (s_languages[i, 1].StartsWith(culture.TwoLetterISOLanguageName + "-"))
            return s_languages[i, 0];
        return "EN";
      }
    }

    private static readonly string[,] s_languages =
    {
      { "D", "de-DE" }, { "EN", "en-US" }, { "F", "fr-FR" }, { "E", "es-ES" }, { "I", "it-IT" }, { "P", "pt-PT" }, { "BR", "pt-BR" },
      { "NL", "nl-NL" }, { "RU", "ru-RU" }, { "TR", "tr-TR" }, { "CH", "zh-CN" }, { "CS", "cs-CZ" }, { "CA", "ca-ES" }
    };
  }
}
