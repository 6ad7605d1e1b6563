namespace Siemens.Communication
{
  using System.Text;

  /// <summary>
  /// Forms of E.164 numbers.
  /// </summary>
  public static class E164AdressTranslator
  {
    /// <summary>
    /// The number's digits with a leading "+" kept (when bKeepPlus) and every separator dropped
    /// ("+49 (89) 7-22" gives "+49897 22" without blanks: "+4989722").
    /// </summary>
    public static string Reduce(string sNumber, bool bKeepPlus)
    {
      if (string.IsNullOrEmpty(sNumber))
        return sNumber;
      StringBuilder reduced = new StringBuilder();
      string sTrimmed = sNumber.Trim();
      if (bKeepPlus && sTrimmed.StartsWith("+"))
        reduced.Append('+');
      foreach (char c in sTrimmed)
      {
        if (char.IsDigit(c) || c == '*' || c == '#')
          reduced.Append(c);
      }
      return reduced.ToString();
    }

    public static string Reduce(string sNumber)
    {
      return Reduce(sNumber, true);
    }

    /// <summary>
    /// As Reduce, but an address that is no number (a SIP URI or one with "@") stays as it is when bKeepAddress.
    /// </summary>
    public static string Reduce(string sNumber, bool bKeepPlus, bool bKeepAddress)
    {
      if (bKeepAddress && !string.IsNullOrEmpty(sNumber) && (sNumber.Contains("@") || sNumber.StartsWith("sip:")))
        return sNumber;
      return Reduce(sNumber, bKeepPlus);
    }
  }
}
