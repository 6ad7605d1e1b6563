namespace Siemens.OptiClient.PresenceService
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// The statuses a service knows and the current status of each presentity; shared by the
  /// presence and the status services.
  /// </summary>
  internal class StatusList
  {
    public StatusList(string sServiceId)
    {
      m_sServiceId = sServiceId;
    }

    public Status[] Statuses
    {
      get { lock (m_statuses) return m_statuses.ToArray(); }
    }

    /// <summary>
    /// Adds the status, or changes the text and choice of the one with its id.
    /// </summary>
    public Status Add(bool bSelectable, string sId, string sText)
    {
      lock (m_statuses)
      {
        m_statuses.RemoveAll(s => s.Id == sId);
        Status status = new Status(m_sServiceId, bSelectable, sId, sText);
        m_statuses.Add(status);
        return status;
      }
    }

    /// <summary>
    /// Forgets the statuses offered.
    /// </summary>
    public void Clear()
    {
      lock (m_statuses)
        m_statuses.Clear();
    }

    public Status Get(string sId)
    {
      return Statuses.FirstOrDefault(s => string.Equals(s.Id, sId, StringComparison.OrdinalIgnoreCase));
    }

    public Status GetOf(string sPresentity)
    {
      Status status;
      lock (m_current)
        return m_current.TryGetValue(sPresentity ?? "", out status) ? status : null;
    }

    /// <summary>
    /// Keeps the presentity's status; true when it changed.
    /// </summary>
    public bool Set(string sPresentity, Status status)
    {
      lock (m_current)
      {
        Status old;
        if (m_current.TryGetValue(sPresentity ?? "", out old) && old == status)
          return false;
        m_current[sPresentity ?? ""] = status;
        return true;
      }
    }

    public string[] Presentities
    {
      get { lock (m_current) return m_current.Keys.ToArray(); }
    }

    private readonly string m_sServiceId;
    private readonly List<Status> m_statuses = new List<Status>();
    private readonly Dictionary<string, Status> m_current = new Dictionary<string, Status>(StringComparer.OrdinalIgnoreCase);
  }
}
