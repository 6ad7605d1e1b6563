namespace Siemens.Runtime
{
  /// <summary>
  /// An address with its scheme, e.g. "tel:+4989700" or "sip:anna@example.com". Input without a
  /// scheme takes the default scheme given.
  /// </summary>
  public partial class Uri
  {
    private string m_sScheme;
    private string m_sAddress;

    public Uri(string sInput) : this(sInput, "tel", "")
    {
    }

    public Uri(string sInput, string sDefaultScheme, string sLocal)
    {
      string s = (sInput ?? "").Trim();
      int i = s.IndexOf(':');
      if (i > 0 && s.Substring(0, i).IndexOfAny(new[] { '+', ' ', '(' }) < 0)
      {
        m_sScheme = s.Substring(0, i).ToLowerInvariant();
        m_sAddress = s.Substring(i + 1);
      }
      else
      {
        m_sScheme = sDefaultScheme;
        m_sAddress = s;
      }
      Local = sLocal;
    }

    public string Scheme
    {
      get { return m_sScheme; }
    }

    /// <summary>
    /// The address without its scheme.
    /// </summary>
    public string Address
    {
      get { return m_sAddress; }
    }

    /// <summary>
    /// The local (dialable in-house) form of the address, where known.
    /// </summary>
    public string Local { get; protected set; }

    public string FullUri
    {
      get { return m_sScheme + ":" + m_sAddress; }
    }

    public override string ToString()
    {
      return FullUri;
    }
  }
}
