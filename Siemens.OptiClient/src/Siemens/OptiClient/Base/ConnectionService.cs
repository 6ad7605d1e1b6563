namespace Siemens.OptiClient.Base
{
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;

  /// <summary>
  /// A service that makes connections of one kind (e.g. "Connection.XmpChat" for chats).
  /// </summary>
  public abstract class ConnectionService : Service
  {
    protected ConnectionService(Plugin plugin, string sName, string sId, bool bIsConnected)
      : base(plugin, sName, sId, bIsConnected)
    {
    }

    /// <summary>
    /// A service for connections of the media type.
    /// </summary>
    protected ConnectionService(Plugin plugin, bool bIsConnected, MediaTypes eMediaType, string sId, string sText)
      : this(plugin, sText, sId, bIsConnected)
    {
      MediaType = eMediaType;
    }

    public MediaTypes MediaType { get; private set; }

    /// <summary>
    /// Whether the service can make a connection of the media to the destination; not unless it says so.
    /// </summary>
    public virtual bool CanInitConnection(MediaTypes eMediaType, string sDestination)
    {
      return false;
    }

    public virtual Siemens.Runtime.ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
    {
      return new Siemens.Runtime.ResultArgs(CanInitConnection(eMediaType, uriDestination.Address));
    }

    /// <summary>
    /// Makes a connection of the media to the destination; false when it was not made.
    /// </summary>
    public virtual bool InitConnection(MediaTypes eMediaType, string sDestination)
    {
      return false;
    }

    public virtual Siemens.Runtime.ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
    {
      return new Siemens.Runtime.ResultArgs(InitConnection(eMediaType, uriDestination.Address));
    }
  }
}
