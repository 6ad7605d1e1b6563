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
  }
}
