/*
 * A mutable settings holder for one service endpoint: name, identifier, URI, protocol text and
 * proxy, plus a validity flag and an error text. Nothing here checks or links these values;
 * callers fill them and read them back through the properties.
 */
using System.Net;

namespace Siemens.Symphonia.Services
{

  /// <summary>
  /// Zusammenfassung für ServiceParameter.
  /// </summary>
  public class ServiceParameter
  {

    private string m_ServiceName;
    private string m_ServiceGUID;
    private string m_sUri;
    private string m_sProtocoll;
    /// <summary>
    /// isValid starts false while ErrorDescription starts as "successful". No code here ties the
    /// two together, so a caller that sets one must set the other itself.
    /// </summary>
    private bool m_bIsValid = false;
    private string m_sErrorDescription = "successful";
    private WebProxy m_Proxy = new WebProxy();


    public ServiceParameter()
    {
    }

    /// <summary>
    /// Leaves Protocoll null, isValid false and ErrorDescription at its default. Proxy replaces the
    /// default WebProxy even when null is passed.
    /// </summary>
    public ServiceParameter( string Name, string GUID, string URI, WebProxy Proxy )
    {
      m_ServiceGUID = GUID;
      m_ServiceName = Name;
      m_sUri = URI;
      m_Proxy = Proxy;
    }

    public WebProxy Proxy
    {
      get { return m_Proxy; }
      set { m_Proxy = value; }
    }

    public string ServiceName
    {
      set { m_ServiceName = value; }
      get { return m_ServiceName; }
    }

    public string ServiceGUID
    {
      set { m_ServiceGUID = value; }
      get { return m_ServiceGUID; }
    }

    public string URI
    {
      set { m_sUri = value; }
      get { return m_sUri; }
    }

    public string Protocoll
    {
      set { m_sProtocoll = value; }
      get { return m_sProtocoll; }
    }

    public bool isValid
    {
      set { m_bIsValid = value; }
      get { return m_bIsValid; }
    }

    public string ErrorDescription
    {
      set { m_sErrorDescription = value; }
      get { return m_sErrorDescription; }
    }
  }
}
