namespace Siemens.OptiClient.Base.Contacts
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// The user's groups (or teams) by id, with the teams whose invitation is still open; it tells
  /// every change.
  /// </summary>
  public class UCGroupCollection
  {
    public event EventHandler Changed;

    public UCGroup[] Groups
    {
      get { lock (m_groups) return m_groups.Values.ToArray(); }
    }

    /// <summary>
    /// The ids of the teams the user is invited to and has not answered yet.
    /// </summary>
    public string[] Notifications
    {
      get { lock (m_groups) return m_notifications.ToArray(); }
    }

    public UCGroup GetGroup(string sId)
    {
      UCGroup group;
      lock (m_groups)
        return sId != null && m_groups.TryGetValue(sId, out group) ? group : null;
    }

    public void AddUCGroup(UCGroup group)
    {
      lock (m_groups)
        m_groups[group.GroupId] = group;
      OnChanged();
    }

    public void UpdateUCGroup(UCGroup group)
    {
      AddUCGroup(group);
    }

    public void RemoveUCGroup(string sId)
    {
      lock (m_groups)
        m_groups.Remove(sId);
      OnChanged();
    }

    public void AddNotification(string sTeamId)
    {
      lock (m_groups)
        if (!m_notifications.Contains(sTeamId))
          m_notifications.Add(sTeamId);
      OnChanged();
    }

    public void RemoveNotification(string sTeamId)
    {
      lock (m_groups)
        m_notifications.Remove(sTeamId);
      OnChanged();
    }

    public void Clear()
    {
      lock (m_groups)
      {
        m_groups.Clear();
        m_notifications.Clear();
      }
      OnChanged();
    }

    private void OnChanged()
    {
      if (Changed != null)
        Changed(this, EventArgs.Empty);
    }

    private readonly Dictionary<string, UCGroup> m_groups = new Dictionary<string, UCGroup>();
    private readonly List<string> m_notifications = new List<string>();
  }
}
