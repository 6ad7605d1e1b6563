namespace Siemens.OptiClient.Plugins.Providers
{
  using System;
  using System.Collections.Generic;
  using Siemens.OptiClient.Common.ComponentInfo;
  using Siemens.OptiClient.Serialization;

  /// <summary>
  /// A plug-in that provides services from a server.
  /// </summary>
  public abstract class Provider : Plugin
  {
    protected Provider(Parameter param)
      : base(param)
    {
    }

    /// <summary>
    /// The provider's state for the user, one item a part.
    /// </summary>
    public List<InfoItem> InfoItems
    {
      get { return m_infoItems; }
    }

    /// <summary>
    /// Whether the provider reaches its server; a change is told by Connected or Disconnected.
    /// </summary>
    public bool IsConnected
    {
      get { return m_bIsConnected; }
      protected set
      {
        if (m_bIsConnected == value)
          return;
        m_bIsConnected = value;
        EventHandler handler = value ? Connected : Disconnected;
        if (handler != null)
          handler(this, EventArgs.Empty);
      }
    }

    public event EventHandler Connected;
    public event EventHandler Disconnected;

    private bool m_bIsConnected;
    private readonly List<InfoItem> m_infoItems = new List<InfoItem>();
  }
}
