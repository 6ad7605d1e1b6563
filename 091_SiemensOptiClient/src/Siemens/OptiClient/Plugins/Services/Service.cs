namespace Siemens.OptiClient.Plugins.Services
{
  using System;

  /// <summary>
  /// A service a plug-in offers; the others find it by its type through PluginManager.
  /// </summary>
  public abstract class Service : Component, IDisposable
  {
    protected Service(Plugin plugin, string sName, string sId, bool bIsConnected)
    {
      Plugin = plugin;
      Name = sName;
      Id = sId;
      IsConnected = bIsConnected;
    }

    protected Service(Plugin plugin, string sId, string sText)
      : this(plugin, sText, sId, false)
    {
    }

    public Plugin Plugin { get; private set; }

    public string Name { get; private set; }

    public string Id { get; private set; }

    /// <summary>
    /// Whether the service reaches its server; a change is told by Connected or Disconnected.
    /// </summary>
    public bool IsConnected
    {
      get { return m_bIsConnected; }
      protected set
      {
        if (m_bIsConnected == value)
          return;
        m_bIsConnected = value;
        if (value)
          OnConnected();
        else if (Disconnected != null)
          Disconnected(this, EventArgs.Empty);
      }
    }

    public event EventHandler Connected;
    public event EventHandler Disconnected;

    /// <summary>
    /// Where the service is in its life; a change is told by StateChanged.
    /// </summary>
    public States ServiceState
    {
      get { return m_eState; }
      protected set
      {
        if (m_eState == value)
          return;
        m_eState = value;
        if (StateChanged != null)
          StateChanged(this, EventArgs.Empty);
      }
    }

    public States State
    {
      get { return m_eState; }
    }

    public event EventHandler StateChanged;

    public void Dispose()
    {
      Dispose(true);
    }

    protected virtual void OnConnected()
    {
      if (Connected != null)
        Connected(this, EventArgs.Empty);
    }

    protected virtual void Dispose(bool bCalledFromCode)
    {
    }

    private bool m_bIsConnected;
    private States m_eState;
  }
}
