/*
 * Keeps a locked list of conferences and raises Added or Removed after each real change. The
 * events are raised outside the lock, so a handler that reads Items does not run while the lock is
 * held.
 */
namespace Siemens.OptiClient.ConferenceService
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// A list of conferences (the running ones or the templates); tells when one comes or goes.
  /// </summary>
  public class ConferencesManager
  {
    public event EventHandler<ConferenceEventArgs> Added;
    public event EventHandler<ConferenceEventArgs> Removed;

    public Conference[] Items
    {
      get { lock (m_items) return m_items.ToArray(); }
    }

    internal void Add(Conference conference)
    {
      lock (m_items)
      {
        // A conference already in the list is ignored and raises no Added event, so each one
        // appears only once.
        if (m_items.Contains(conference))
          return;
        m_items.Add(conference);
      }
      if (Added != null)
        Added(this, new ConferenceEventArgs(conference));
    }

    internal void Remove(Conference conference)
    {
      bool bRemoved;
      lock (m_items)
        bRemoved = m_items.Remove(conference);
      // Removed fires only when the list actually held the conference.
      if (bRemoved && Removed != null)
        Removed(this, new ConferenceEventArgs(conference));
    }

    private readonly List<Conference> m_items = new List<Conference>();
  }
}
