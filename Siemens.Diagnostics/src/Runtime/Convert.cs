namespace Siemens.Runtime
{
  using System.Text;

  /// <summary>
  /// Conversions of the settings and messages the client stores and sends.
  /// </summary>
  public static class Convert
  {
    /// <summary>
    /// The text's UTF-8 bytes in base64.
    /// </summary>
    public static string ToBase64(string sText)
    {
      return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(sText));
    }

    /// <summary>
    /// The text whose UTF-8 bytes sBase64 holds; throws a FormatException when it is no base64.
    /// </summary>
    public static string FromBase64(string sBase64)
    {
      return Encoding.UTF8.GetString(System.Convert.FromBase64String(sBase64));
    }

    /// <summary>
    /// The text as a number; iDefault when it is none.
    /// </summary>
    public static int ToInt(string sText, int iDefault)
    {
      int iValue;
      return int.TryParse((sText ?? "").Trim(), out iValue) ? iValue : iDefault;
    }

    public static int ToInt(string sText)
    {
      return ToInt(sText, 0);
    }
  }
}
