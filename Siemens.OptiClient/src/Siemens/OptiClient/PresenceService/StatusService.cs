namespace Siemens.OptiClient.PresenceService
{
  using System;
  using System.Collections.Generic;
  using Siemens.OptiClient.Base;
  using Siemens.OptiClient.Base.Contacts;
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;
  using Siemens.Runtime;

  /// <summary>
  /// The user's own status (chosen by the user or switched by the screen saver and the session
  /// lock) and the statuses of the users it subscribes, by their ids.
  /// </summary>
  public abstract class StatusService : Service
  {
    protected StatusService(Plugin plugin, bool bIsConnected, string sFormat, string sId, string sText)
      : base(plugin, sText, sId, bIsConnected)
    {
      Format = sFormat;
      m_statuses = new StatusList(sId);
    }

    public event EventHandler<StatusEventArgs> StatusChanged;

    public string Format { get; private set; }

    /// <summary>
    /// The user's own status and the text the user adds to it.
    /// </summary>
    public Status OwnStatus { get; protected set; }

    public string OwnAdditionalText { get; protected set; }

    /// <summary>
    /// Whether the status is kept in step with the Lync client's, also after the machine
    /// resumes, and whether it turns to away when the machine hibernates.
    /// </summary>
    public bool SyncLyncStatus { get; set; }

    public bool SyncLyncStatusAfterResume { get; set; }

    public bool SetAwayWhenHibernate { get; set; }

    public Status[] Statuses
    {
      get { return m_statuses.Statuses; }
    }

    public Status GetPresenceStatus(string sId)
    {
      return m_statuses.GetOf(sId);
    }

    public abstract ResultArgs ChangeOwnStatus(Status status);

    public abstract ResultArgs ChangeOwnAdditionalText(string sAdditionalText);

    public virtual void ScreenSaverSwitchedOn()
    {
    }

    public virtual void ScreenSaverSwitchedOff()
    {
    }

    public virtual void WindowsSessionLocked()
    {
    }

    public virtual void WindowsSessionUnlocked()
    {
    }

    public virtual void WindowsSessionSuspended()
    {
    }

    public virtual void WindowsSessionResumed()
    {
    }

    public virtual IEnumerable<CommAddrsControl> CreateCommAddrsControls(int iContactId)
    {
      return new CommAddrsControl[0];
    }

    public virtual IEnumerable<CommAddrsControl> CreateCommAddrsControls(Contact contact)
    {
      return new CommAddrsControl[0];
    }

    /// <summary>
    /// Subscribes the user's status; false when it could not be.
    /// </summary>
    public bool Subscribe(string sId)
    {
      return SubscribePresenceStatus(sId);
    }

    public bool Unsubscribe(string sId)
    {
      return UnsubscribePresenceStatus(sId);
    }

    protected abstract bool SubscribePresenceStatus(string sId);

    protected virtual bool UnsubscribePresenceStatus(string sId)
    {
      return false;
    }

    protected virtual bool ReciprocateSubscription(string sId)
    {
      return false;
    }

    /// <summary>
    /// Forgets the statuses offered, before they are offered anew.
    /// </summary>
    protected void FlushStatus()
    {
      m_statuses.Clear();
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
      if (m_statuses.Set(sPresentity, status) && StatusChanged != null)
        StatusChanged(this, new StatusEventArgs(sPresentity, status));
    }

    protected void SetStatusForAll(Status status)
    {
      foreach (string sPresentity in m_statuses.Presentities)
        SetStatus(sPresentity, status);
    }

    private readonly StatusList m_statuses;
  }
}
