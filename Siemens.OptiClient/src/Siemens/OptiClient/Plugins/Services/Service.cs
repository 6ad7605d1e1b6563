namespace Siemens.OptiClient.Plugins.Services
{
  using System;

  /// <summary>
  /// A service a plug-in offers; the others find it by its type through PluginManager and hear
  /// when it connects to or disconnects from its server.
  /// </summary>
  public abstract class Service : Component, IDisposable
  {
    protected Service(Plugin plugin, string sName, string sId, bool bIsConnected)
    {
      Plugin = plugin;
      Name = sName;
      Id = sId;
      m_bIsConnected = bIsConnected;
    }

    protected Service(Plugin plugin, string sId, string sText)
      : this(plugin, sText, sId, false)
    {
    }

    public event EventHandler Connected;

    public event EventHandler Disconnected;

    public Plugin Plugin { get; private set; }

    public string Name { get; private set; }

    public string Id { get; private set; }

    /// <summary>
    /// True while the service is connected; a change raises Connected or Disconnected.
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

    /// <summary>
    /// Tells Connected; a service that has more to do once connected does it first.
    /// </summary>
    protected virtual void OnConnected()
    {
      if (Connected != null)
        Connected(this, EventArgs.Empty);
    }

    protected virtual void Dispose(bool bCalledFromCode)
    {
    }

    protected bool TraceActive
    {
      get { return Siemens.Diagnostics.Trace.Active; }
    }

    /// <summary>
    /// Traces entering the method, with its parameters.
    /// </summary>
    protected void TWE(string sMethod, object oParameters = null)
    {
      TW(sMethod + " (E)" + (oParameters != null ? " - " + oParameters.ToString() : string.Empty));
    }

    /// <summary>
    /// Traces leaving the method, with what it returns.
    /// </summary>
    protected void TWL(string sMethod, object oReturn = null)
    {
      TW(sMethod + " (L)" + (oReturn != null ? " - Return = " + oReturn.ToString() : string.Empty));
    }

    protected void TW(string sText)
    {
      if (Siemens.Diagnostics.Trace.Active)
        Siemens.Diagnostics.Trace.WriteLine(sText, Id);
    }

    private bool m_bIsConnected;
    private States m_eState;
  }
}
