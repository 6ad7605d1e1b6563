/*
 * Holds the own device's audio connections in a static list under a lock. AudioConnections returns
 * a copy, Add keeps duplicates, Remove drops the first equal entry, and none of them raise an
 * event.
 */
namespace Siemens.OptiClient.Audio
{
  using System.Collections.Generic;
  using Siemens.OptiClient.Base;

  /// <summary>
  /// The audio connections (calls) the client's own device has now.
  /// </summary>
  public static class AudioConnectionManager
  {
    public static Connection[] AudioConnections
    {
      get { lock (s_connections) return s_connections.ToArray(); }
    }

    public static void Add(Connection connection)
    {
      lock (s_connections)
        s_connections.Add(connection);
    }

    public static void Remove(Connection connection)
    {
      lock (s_connections)
        s_connections.Remove(connection);
    }

    private static readonly List<Connection> s_connections = new List<Connection>();
  }
}
