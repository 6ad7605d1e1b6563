namespace Siemens.OptiClient.Base
{
  using Siemens.OptiClient.Base.Contacts;

  /// <summary>
  /// One end of a connection: its address and, once known, its contact.
  /// </summary>
  public class ConnectionEndPoint
  {
    public ConnectionEndPoint(Siemens.Runtime.Uri uri)
    {
      Uri = uri;
    }

    public Siemens.Runtime.Uri Uri { get; private set; }

    public Contact Contact { get; set; }
  }
}
