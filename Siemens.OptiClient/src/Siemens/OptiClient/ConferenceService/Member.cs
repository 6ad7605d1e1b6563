namespace Siemens.OptiClient.ConferenceService
{
  using System;
  using Siemens.OptiClient.Base.Contacts;
  using Siemens.OptiClient.Common.Commands;
  using Siemens.Runtime;

  /// <summary>
  /// A participant of a conference and where it stands in it.
  /// </summary>
  public abstract class Member
  {
    public enum MemberStates
    {
      NoInformation,
      Passive,
      Initiating,
      Pending,
      Waiting,
      IN_QUEUE,
      RESERVED,
      CONNECTING,
      NOT_JOINED,
      JOINED,
      ACTIVE,
      Connected,
      Listening,
      ListeningMuted,
      Speaking,
      SpeakingMuted,
      SPEAKING,
      Muted,
      UnMuted,
      MUTED_BY_MODERATOR,
      MUTED_SELF,
      ON_HOLD,
      Failed,
      FAILED,
      Error
    }

    protected Member(Conference conference)
    {
      Conference = conference;
    }

    public event EventHandler MemberStateChanged;
    public event EventHandler DialInChanged;
    public event EventHandler ModeratorChanged;

    public Conference Conference { get; private set; }

    public MemberStates MemberState
    {
      get { return m_eMemberState; }
      protected set
      {
        if (m_eMemberState == value)
          return;
        m_eMemberState = value;
        if (MemberStateChanged != null)
          MemberStateChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// The text of the member's state for the user (e.g. why it failed).
    /// </summary>
    public string StatusDescriptionText { get; protected set; }

    /// <summary>
    /// The contact the member is, where known.
    /// </summary>
    public Contact Contact { get; protected set; }

    /// <summary>
    /// Whether the member dials in (true) or is called by the conference.
    /// </summary>
    public bool DialIn
    {
      get { return m_bDialIn; }
      protected set
      {
        if (m_bDialIn == value)
          return;
        m_bDialIn = value;
        if (DialInChanged != null)
          DialInChanged(this, EventArgs.Empty);
      }
    }

    public bool DialInChangable { get; protected set; }

    public bool Moderator
    {
      get { return m_bModerator; }
      protected set
      {
        if (m_bModerator == value)
          return;
        m_bModerator = value;
        if (ModeratorChanged != null)
          ModeratorChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// The commands the user may give on the member.
    /// </summary>
    public CommandManager CommandManager
    {
      get { return m_commands; }
    }

    public ResultArgs ChangeStatusDescriptionTextRequest(string sText)
    {
      StatusDescriptionText = sText;
      return new ResultArgs(true);
    }

    protected void AddCommand(Command command)
    {
      m_commands.Put(command);
    }

    /// <summary>
    /// Parts the member from what it listens to; the base forgets nothing.
    /// </summary>
    public virtual void UnregisterEvents()
    {
    }

    private MemberStates m_eMemberState;
    private bool m_bDialIn;
    private bool m_bModerator;
    private readonly Commands m_commands = new Commands();

    private class Commands : CommandManager
    {
      public Commands()
        : base("Member", "Member")
      {
      }

      public void Put(Command command)
      {
        Add(command);
      }
    }
  }
}
