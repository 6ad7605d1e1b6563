namespace Siemens.Runtime
{
  using System;

  /// <summary>
  /// The outcome of an address conversion: the converted address when successful.
  /// </summary>
  public partial class UriResultArgs : ResultArgs
  {
    private Uri m_uri;

    public UriResultArgs(Uri uri) : base(true)
    {
      m_uri = uri;
    }

    public UriResultArgs(Exception exception) : base(exception)
    {
    }

    public UriResultArgs(string sProblemText, string sSolutionText) : base(sProblemText, sSolutionText)
    {
    }

    public Uri Uri
    {
      get { return m_uri; }
    }
  }
}
