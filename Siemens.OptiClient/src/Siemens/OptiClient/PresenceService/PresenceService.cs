namespace Siemens.OptiClient.PresenceService
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Siemens.OptiClient.Base;
  using Siemens.OptiClient.Base.Contacts;
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;

  /// <summary>
  /// The presence of the contacts' addresses of one format (e.g. "presence", "im"): the provider
  /// subscribes each address it is asked for and sets the statuses it learns; the others read
  /// them and hear the changes.
  /// </summary>
  public abstract class PresenceService : Service
  {
    protected PresenceService(Plugin plugin, bool bIsConnected, Roster roster, string sFormat, string sId, string sText)
      : base(plugin, sText, sId, bIsConnected)
    {
      Roster = roster;
      Format = sFormat;
      m_statuses = new StatusList(sId);
    }

    public event EventHandler<StatusEventArgs> StatusChanged;

    /// <summary>
    /// Told when the server asks the user to set a presence (for example after a meeting).
    /// </summary>
    public event EventHandler<PresencePromptingEventArgs> PresencePromptRequest;

    protected void OnPresencePromptRequest(PresencePromptingEventArgs e)
    {
      if (PresencePromptRequest != null)
        PresencePromptRequest(this, e);
    }

    public Roster Roster { get; private set; }

    /// <summary>
    /// The format of the addresses whose presence the service gives.
    /// </summary>
    public string Format { get; private set; }

    /// <summary>
    /// Changes the format of the addresses the service subscribes (before it starts).
    /// </summary>
    protected void SetFormat(string sFormat)
    {
      Format = sFormat;
    }

    public Status[] Statuses
    {
      get { return m_statuses.Statuses; }
    }

    /// <summary>
    /// The presentity's status; null when it is not known.
    /// </summary>
    public Status GetPresenceStatus(string sId)
    {
      return m_statuses.GetOf(sId);
    }

    public virtual IEnumerable<CommAddrsControl> CreateCommAddrsControls(int iContactId)
    {
      return new CommAddrsControl[0];
    }

    public virtual IEnumerable<CommAddrsControl> CreateCommAddrsControls(Contact contact)
    {
      return new CommAddrsControl[0];
    }

    protected Status AddStatus(bool bSelectable, string sId, string sText)
    {
      return m_statuses.Add(bSelectable, sId, sText);
    }

    protected Status GetStatus(string sId)
    {
      return m_statuses.Get(sId);
    }

    protected void SetStatus(string sPresentity, Status status)
    {
      SetStatus(sPresentity, status, null);
    }

    /// <summary>
    /// Keeps the presentity's status with the text the presentity adds to it.
    /// </summary>
    protected void SetStatus(string sPresentity, Status status, string sAdditionalText)
    {
      bool bNewText;
      lock (m_texts)
      {
        string sOld;
        bNewText = !m_texts.TryGetValue(sPresentity ?? "", out sOld) ? !string.IsNullOrEmpty(sAdditionalText) : sOld != sAdditionalText;
        m_texts[sPresentity ?? ""] = sAdditionalText;
      }
      if ((m_statuses.Set(sPresentity, status) || bNewText) && StatusChanged != null)
        StatusChanged(this, new StatusEventArgs(sPresentity, status, sAdditionalText));
    }

    /// <summary>
    /// The text the presentity added to its status; null when none.
    /// </summary>
    public string GetAdditionalText(string sId)
    {
      string sText;
      lock (m_texts)
        return m_texts.TryGetValue(sId ?? "", out sText) ? sText : null;
    }

    protected void SetStatusForAll(Status status)
    {
      foreach (string sPresentity in m_statuses.Presentities)
        SetStatus(sPresentity, status);
    }

    /// <summary>
    /// A provider whose server tells presence changes without subscriptions leaves these as they are.
    /// </summary>
    protected virtual bool SubscribePresenceStatus(CommAddr commaddr)
    {
      return false;
    }

    protected virtual bool UnsubscribePresenceStatus(CommAddr commaddr)
    {
      return false;
    }

    /// <summary>
    /// Subscribes the addresses of the service's format that the contacts hold, and (when
    /// bFollow) those of contacts added later.
    /// </summary>
    protected void StartAutoSubscriptions(bool bFollow)
    {
      foreach (CommAddr commaddr in ContactManager.CommAddrs.Items.Where(c => c.Format == Format))
        Subscribe(commaddr);
      if (bFollow && !m_bFollowing)
      {
        ContactManager.Contacts.Added += Contacts_Added;
        ContactManager.Contacts.Removed += Contacts_Removed;
        m_bFollowing = true;
      }
    }

    protected void StoppAutoSubscriptions()
    {
      if (m_bFollowing)
      {
        ContactManager.Contacts.Added -= Contacts_Added;
        ContactManager.Contacts.Removed -= Contacts_Removed;
        m_bFollowing = false;
      }
    }

    /// <summary>
    /// Ends the subscriptions made so far.
    /// </summary>
    protected void ClearAutoSubscriptions()
    {
      CommAddr[] subscribed;
      lock (m_subscribed)
      {
        subscribed = m_subscribed.ToArray();
        m_subscribed.Clear();
      }
      foreach (CommAddr commaddr in subscribed)
        UnsubscribePresenceStatus(commaddr);
    }

    private void Subscribe(CommAddr commaddr)
    {
      lock (m_subscribed)
      {
        if (m_subscribed.Contains(commaddr))
          return;
        m_subscribed.Add(commaddr);
      }
      SubscribePresenceStatus(commaddr);
    }

    private void Contacts_Added(object sender, ContactEventArgs e)
    {
      foreach (CommAddr commaddr in e.Contact.CommAddrs.Where(c => c.Format == Format))
        Subscribe(commaddr);
    }

    private void Contacts_Removed(object sender, ContactEventArgs e)
    {
      foreach (CommAddr commaddr in e.Contact.CommAddrs.Where(c => c.Format == Format))
      {
        bool bSubscribed;
        lock (m_subscribed)
          bSubscribed = m_subscribed.Remove(commaddr);
        if (bSubscribed)
          UnsubscribePresenceStatus(commaddr);
      }
    }

    private readonly StatusList m_statuses;
    private readonly Dictionary<string, string> m_texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    private readonly List<CommAddr> m_subscribed = new List<CommAddr>();
    private bool m_bFollowing;
  }
}
