namespace Siemens.Runtime
{
  using System.Collections.Generic;

  public partial class Uri
  {
    private readonly Dictionary<string, string> m_params = new Dictionary<string, string>();

    /// <summary>
    /// Sets a parameter of the address (e.g. the window a page opens in); one of the same name
    /// is replaced.
    /// </summary>
    public void SetParam(string sName, string sValue)
    {
      m_params[sName] = sValue;
    }
  }
}
