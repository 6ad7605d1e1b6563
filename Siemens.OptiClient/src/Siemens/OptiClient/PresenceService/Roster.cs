namespace Siemens.OptiClient.PresenceService
{
  using System.Collections.Generic;
  using System.Linq;
  using Siemens.Runtime;

  /// <summary>
  /// The users who watch the user's presence or asked to, with how new requests are answered.
  /// </summary>
  public abstract class Roster
  {
    /// <summary>
    /// How a request to watch the user's presence is answered.
    /// </summary>
    public enum SubscriptionModes
    {
      Ask,
      Allow,
      Block
    }

    public SubscriptionModes SubscriptionMode { get; protected set; }

    /// <summary>
    /// Whether the user watches back whom the user allows.
    /// </summary>
    public bool ReciprocteRequests { get; protected set; }

    /// <summary>
    /// The roster's item under the key; null when there is none.
    /// </summary>
    public RosterItem this[string sKey]
    {
      get
      {
        RosterItem item;
        lock (m_items)
          return m_items.TryGetValue(sKey, out item) ? item : null;
      }
    }

    public RosterItem[] Items
    {
      get { lock (m_items) return m_items.Values.ToArray(); }
    }

    public abstract ResultArgs ChangeSubscriptionModeRequest(SubscriptionModes eSubscriptionMode);

    public abstract ResultArgs ChangeReciprocateRequestsRequest(bool bReciprocateRequests);

    protected void Add(string sKey, RosterItem item)
    {
      lock (m_items)
        m_items[sKey] = item;
    }

    protected bool ContainsKey(string sKey)
    {
      lock (m_items)
        return m_items.ContainsKey(sKey);
    }

    protected void Remove(string sKey)
    {
      lock (m_items)
        m_items.Remove(sKey);
    }

    protected void Clear()
    {
      lock (m_items)
        m_items.Clear();
    }

    private readonly Dictionary<string, RosterItem> m_items = new Dictionary<string, RosterItem>();
  }
}
