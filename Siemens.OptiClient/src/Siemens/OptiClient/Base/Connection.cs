namespace Siemens.OptiClient.Base
{
  using System;
  using Siemens.OptiClient.Common.Commands;

  /// <summary>
  /// A call, conference or other connection of the client, with its far end and the commands the
  /// user may give on it.
  /// </summary>
  public abstract class Connection
  {
    protected Connection(MediaTypes eMediaType, CommandManager commandManager)
    {
      Guid = Guid.NewGuid();
      MediaType = eMediaType;
      CommandManager = commandManager;
      DurationConnected = -1;
    }

    public event EventHandler RemoteEndPointChanged;

    /// <summary>
    /// How long the connection was connected (seconds); -1 while it never was.
    /// </summary>
    public int DurationConnected { get; protected set; }

    public Guid Guid { get; private set; }

    public MediaTypes MediaType { get; private set; }

    public ConnectionState State { get; protected set; }

    public CommandManager CommandManager { get; private set; }

    public ConnectionEndPoint Remote
    {
      get { return m_remoteEndPoint; }
      protected set
      {
        m_remoteEndPoint = value;
        if (RemoteEndPointChanged != null)
          RemoteEndPointChanged(this, EventArgs.Empty);
      }
    }

    private ConnectionEndPoint m_remoteEndPoint;
  }
}
