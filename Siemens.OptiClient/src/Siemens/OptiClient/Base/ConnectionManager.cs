/*
 * Keeps the client's connections in a static locked list. It raises ConnectionAdded or
 * ConnectionRemoved, with a null sender, only when the list actually changed.
 */
namespace Siemens.OptiClient.Base
{
  using System;
  using System.Collections.Generic;

  public delegate void ConnectionEventHandler(object sender, ConnectionEventArgs e);

  public class ConnectionEventArgs : EventArgs
  {
    public ConnectionEventArgs(Connection connection)
    {
      Connection = connection;
    }

    public Connection Connection { get; private set; }
  }

  /// <summary>
  /// The client's current connections; tells when one comes or goes.
  /// </summary>
  public static class ConnectionManager
  {
    public static event ConnectionEventHandler ConnectionAdded;
    public static event ConnectionEventHandler ConnectionRemoved;

    public static Connection[] Connections
    {
      get { lock (s_connections) return s_connections.ToArray(); }
    }

    public static void Add(Connection connection)
    {
      lock (s_connections)
      {
        // Adding a connection that is already held does nothing and raises no event.
        if (s_connections.Contains(connection))
          return;
        s_connections.Add(connection);
      }
      // The event is raised after the lock is released, so handlers can read Connections without
      // blocking.
      if (ConnectionAdded != null)
        ConnectionAdded(null, new ConnectionEventArgs(connection));
    }

    public static void Remove(Connection connection)
    {
      lock (s_connections)
      {
        // A connection that is not in the list raises no ConnectionRemoved.
        if (!s_connections.Remove(connection))
          return;
      }
      if (ConnectionRemoved != null)
        ConnectionRemoved(null, new ConnectionEventArgs(connection));
    }

    private static readonly List<Connection> s_connections = new List<Connection>();
  }
}
