/*
 * Models a conference as a Connection of the Conference media type, whose state lives in
 * properties with protected setters. Each setter ignores a value equal to the current one.
 * Otherwise it stores the value, runs an overridable hook for Active, Adhoc and
 * WebProviderAttendURL, and then raises the matching event. Participants and documents live in
 * three managers, which the constructor points back at this conference. Commands offered on the
 * conference pass through a private CommandManager subclass that replaces them by id.
 */
namespace Siemens.OptiClient.ConferenceService
{
  using System;
  using System.Linq;
  using Siemens.OptiClient.Base;
  using Siemens.OptiClient.Base.Contacts;
  using Siemens.OptiClient.Common.Commands;
  using Siemens.Runtime;

  /// <summary>
  /// A conference (template or running): its title, PIN, options, web part and participants.
  /// Each property tells its change by its event. The Change*Request methods change the
  /// conference as the provider allows; SaveChanges keeps the changes on the server,
  /// DiscardChanges drops them.
  /// </summary>
  public abstract class Conference : Connection
  {
    /// <summary>
    /// The constructor overwrites each manager's Conference back-reference, so a manager serves the
    /// conference built last with it. Passing new Commands() to the base is what lets AddCommand
    /// and RemoveCommand cast CommandManager later.
    /// </summary>
    protected Conference(ConferenceService conferenceService, ContactMember creator, ContactMembersManager contactMembersManager, ExternalMembersManager externalMembersManager, ArtefactsManager artefactsManager)
      : base(MediaTypes.Conference, new Commands())
    {
      ServiceConference = conferenceService;
      m_creator = creator;
      ContactMembersManager = contactMembersManager;
      ExternalMembersManager = externalMembersManager;
      ArtefactsManager = artefactsManager;
      contactMembersManager.Conference = this;
      externalMembersManager.Conference = this;
      artefactsManager.Conference = this;
    }

    /// <summary>
    /// Each of these events fires with this conference as sender and EventArgs.Empty, and only
    /// after the value has really changed.
    /// </summary>
    public event EventHandler ActiveChanged;
    public event EventHandler AdhocChanged;
    public event EventHandler TitleChanged;
    public event EventHandler PinChanged;
    public event EventHandler DescriptionChanged;
    public event EventHandler ModeratedChanged;
    public event EventHandler RecordNameChanged;
    public event EventHandler PreventServerEmailNotificationChanged;
    public event EventHandler WebProviderChanged;
    public event EventHandler WebProviderAttendURLChanged;
    public event EventHandler WebProviderPasswordChanged;
    public event EventHandler WebProviderTypeChanged;
    public event EventHandler WebProviderUserIdChanged;
    public event EventHandler JoinOptionChanged;
    public event EventHandler MutedChanged;
    public event EventHandler JoinableChanged;
    public event EventHandler MyOwnChanged;
    public event EventHandler CreatorChanged;

    public bool Active
    {
      get { return m_active; }
      protected set
      {
        // Equals(object, object) boxes both bools and compares their values, so writing the
        // current value back raises nothing.
        if (Equals(m_active, value))
          return;
        m_active = value;
        // The hook runs before the listeners are told, so a derived class can bring its own state
        // up to date first.
        OnActiveChanged();
        Raise(ActiveChanged);
      }
    }

    public bool Adhoc
    {
      get { return m_adhoc; }
      protected set
      {
        if (Equals(m_adhoc, value))
          return;
        m_adhoc = value;
        OnAdhocChanged();
        Raise(AdhocChanged);
      }
    }

    public string Title
    {
      get { return m_title; }
      protected set
      {
        // For strings, Equals compares contents, so the same text in a new string object counts as
        // no change, and null to null counts as no change too.
        if (Equals(m_title, value))
          return;
        m_title = value;
        Raise(TitleChanged);
      }
    }

    public string Pin
    {
      get { return m_pin; }
      protected set
      {
        if (Equals(m_pin, value))
          return;
        m_pin = value;
        Raise(PinChanged);
      }
    }

    public string Description
    {
      get { return m_description; }
      protected set
      {
        if (Equals(m_description, value))
          return;
        m_description = value;
        Raise(DescriptionChanged);
      }
    }

    public bool Moderated
    {
      get { return m_moderated; }
      protected set
      {
        if (Equals(m_moderated, value))
          return;
        m_moderated = value;
        Raise(ModeratedChanged);
      }
    }

    public bool RecordName
    {
      get { return m_recordName; }
      protected set
      {
        if (Equals(m_recordName, value))
          return;
        m_recordName = value;
        Raise(RecordNameChanged);
      }
    }

    public bool PreventServerEmailNotification
    {
      get { return m_preventServerEmailNotification; }
      protected set
      {
        if (Equals(m_preventServerEmailNotification, value))
          return;
        m_preventServerEmailNotification = value;
        Raise(PreventServerEmailNotificationChanged);
      }
    }

    public string WebProvider
    {
      get { return m_webProvider; }
      protected set
      {
        if (Equals(m_webProvider, value))
          return;
        m_webProvider = value;
        Raise(WebProviderChanged);
      }
    }

    public string WebProviderAttendURL
    {
      get { return m_webProviderAttendURL; }
      protected set
      {
        if (Equals(m_webProviderAttendURL, value))
          return;
        m_webProviderAttendURL = value;
        // As with Active, the derived class hears of the new URL before the
        // WebProviderAttendURLChanged listeners.
        OnWebProviderAttendURLChanged();
        Raise(WebProviderAttendURLChanged);
      }
    }

    public string WebProviderPassword
    {
      get { return m_webProviderPassword; }
      protected set
      {
        if (Equals(m_webProviderPassword, value))
          return;
        m_webProviderPassword = value;
        Raise(WebProviderPasswordChanged);
      }
    }

    public int WebProviderType
    {
      get { return m_webProviderType; }
      protected set
      {
        // Both ints are boxed and compared by value.
        if (Equals(m_webProviderType, value))
          return;
        m_webProviderType = value;
        Raise(WebProviderTypeChanged);
      }
    }

    public string WebProviderUserId
    {
      get { return m_webProviderUserId; }
      protected set
      {
        if (Equals(m_webProviderUserId, value))
          return;
        m_webProviderUserId = value;
        Raise(WebProviderUserIdChanged);
      }
    }

    public JoinOptions JoinOption
    {
      get { return m_joinOption; }
      protected set
      {
        // Enum values are compared by their underlying value.
        if (Equals(m_joinOption, value))
          return;
        m_joinOption = value;
        Raise(JoinOptionChanged);
      }
    }

    public bool Muted
    {
      get { return m_muted; }
      protected set
      {
        if (Equals(m_muted, value))
          return;
        m_muted = value;
        Raise(MutedChanged);
      }
    }

    public bool Joinable
    {
      get { return m_joinable; }
      protected set
      {
        if (Equals(m_joinable, value))
          return;
        m_joinable = value;
        Raise(JoinableChanged);
      }
    }

    public Member MyOwn
    {
      get { return m_myOwn; }
      protected set
      {
        // For Member, Equals uses whatever equality Member defines; without an override it
        // compares references, so a new object with the same data raises MyOwnChanged.
        if (Equals(m_myOwn, value))
          return;
        m_myOwn = value;
        Raise(MyOwnChanged);
      }
    }

    public ContactMember Creator
    {
      get { return m_creator; }
      protected set
      {
        // The constructor writes m_creator directly, so CreatorChanged is raised only for later
        // changes made through this setter.
        if (Equals(m_creator, value))
          return;
        m_creator = value;
        Raise(CreatorChanged);
      }
    }

    /// <summary>
    /// ServiceConference and the three managers are set once in the constructor and never replaced.
    /// </summary>
    public ConferenceService ServiceConference { get; private set; }

    public ContactMembersManager ContactMembersManager { get; private set; }

    public ExternalMembersManager ExternalMembersManager { get; private set; }

    public ArtefactsManager ArtefactsManager { get; private set; }

    /// <summary>
    /// The number participants dial to reach the conference.
    /// </summary>
    public string BridgeNumber { get; protected set; }

    public DateTime StartTime { get; protected set; }

    /// <summary>
    /// Whether the user started the conference from this client.
    /// </summary>
    public bool Initiator { get; set; }

    /// <summary>
    /// All participants: the contacts, then the external ones.
    /// </summary>
    public Member[] Members
    {
      // Each call builds a fresh array from the two managers' snapshots. With two contacts and one
      // external participant, for example, the result has three entries and the external one comes
      // last.
      get { return ContactMembersManager.Items.Cast<Member>().Concat(ExternalMembersManager.Items).ToArray(); }
    }

    /// <summary>
    /// These flags are set by the derived class and raise no event, so readers must ask for them
    /// again after a change.
    /// </summary>
    public bool Startable { get; protected set; }

    public bool Changable { get; protected set; }

    public bool Deletable { get; protected set; }

    /// <summary>
    /// This is the public way into the protected Joinable setter, so outside callers set the value
    /// and raise JoinableChanged in the same way as the derived class.
    /// </summary>
    public void SetJoinable(bool bJoinable)
    {
      Joinable = bJoinable;
    }

    /// <summary>
    /// Whether the user's own participant takes part in the running conference.
    /// </summary>
    public bool AmIInConference()
    {
      // A conference that is not running, or one without an own participant, always gives false.
      if (!Active || MyOwn == null)
        return false;
      // Twelve states count as taking part, among them ON_HOLD and the muted ones; every other
      // state gives false.
      switch (MyOwn.MemberState)
      {
        case Member.MemberStates.ACTIVE:
        case Member.MemberStates.JOINED:
        case Member.MemberStates.Listening:
        case Member.MemberStates.ListeningMuted:
        case Member.MemberStates.Speaking:
        case Member.MemberStates.SpeakingMuted:
        case Member.MemberStates.SPEAKING:
        case Member.MemberStates.Muted:
        case Member.MemberStates.UnMuted:
        case Member.MemberStates.MUTED_BY_MODERATOR:
        case Member.MemberStates.MUTED_SELF:
        case Member.MemberStates.ON_HOLD:
          return true;
        default:
          return false;
      }
    }

    /// <summary>
    /// Joining, starting and the change requests belong to the derived class. They report their
    /// outcome through ResultArgs, and the visible properties change only through the protected
    /// setters.
    /// </summary>
    public abstract ResultArgs Join();
    public abstract ResultArgs Join(bool bWithWebPart);
    public abstract ResultArgs JoinContactMember(ContactMember contactmember);
    public abstract ResultArgs JoinExternalMember(ExternalMember externalmember);
    public abstract ResultArgs JoinMember(Contact contact);
    public abstract ResultArgs JoinMember(string sTel);
    public abstract ResultArgs Start(string sCallOutAddress, bool bWithWebPart);
    public abstract ResultArgs AddWebPartToRunningConference(string sWebConferenceProvider, int iWebConferenceProviderType);
    public abstract ResultArgs SaveChanges();
    public abstract ResultArgs DiscardChanges();
    public abstract ResultArgs ChangePinRequest(string sPin);
    public abstract ResultArgs ChangeTitleRequest(string sTitle);
    public abstract ResultArgs ChangeDescriptionRequest(string sDescription);
    public abstract ResultArgs ChangeModeratedRequest(bool bModerated);
    public abstract ResultArgs ChangeAdhocRequest(bool bAdhoc);
    public abstract ResultArgs ChangeRecordNameRequest(bool bRecordName);
    public abstract ResultArgs ChangePreventServerEmailNotificationRequest(bool bPreventServerEmailNotification);
    public abstract ResultArgs ChangeWebProviderAttendURLRequest(string sURL);
    public abstract ResultArgs ChangeWebProviderPasswordRequest(string sPassword);
    public abstract ResultArgs ChangeWebProviderRequest(string sProvider);
    public abstract ResultArgs ChangeWebProviderTypeRequest(int iType);
    public abstract ResultArgs ChangeWebProviderUserIDRequest(string sID);
    public abstract ResultArgs ChangeJoinOptionRequest(JoinOptions eJoinOption);

    /// <summary>
    /// Offers the command on the conference (in place of one with its id).
    /// </summary>
    protected void AddCommand(Command command)
    {
      ((Commands)CommandManager).Put(command);
    }

    /// <summary>
    /// The cast relies on CommandManager being the Commands object passed to the base constructor.
    /// Removal goes by id, so any command with the same id is taken away.
    /// </summary>
    protected void RemoveCommand(Command command)
    {
      ((Commands)CommandManager).Take(command);
    }

    /// <summary>
    /// These hooks do nothing here, so an override need not call the base.
    /// </summary>
    protected virtual void OnAdhocChanged()
    {
    }

    protected virtual void OnWebProviderAttendURLChanged()
    {
    }

    protected virtual void OnActiveChanged()
    {
    }

    /// <summary>
    /// The event's delegate is copied into the parameter, so the null check and the call act on the
    /// same set of handlers.
    /// </summary>
    private void Raise(EventHandler handler)
    {
      if (handler != null)
        handler(this, EventArgs.Empty);
    }

    /// <summary>
    /// CommandManager's Add and Remove are protected, and this private subclass exposes them as Put
    /// and Take to the conference alone.
    /// </summary>
    private class Commands : CommandManager
    {
      public Commands()
        : base("Conference", "Conference")
      {
      }

      public void Put(Command command)
      {
        Add(command);
      }

      public void Take(Command command)
      {
        Remove(command);
      }
    }

    /// <summary>
    /// The backing fields start at their defaults (false, null, 0 and JoinOptions' zero value), so
    /// setting one of those defaults at first raises no event.
    /// </summary>
    private bool m_active;
    private bool m_adhoc;
    private string m_title;
    private string m_pin;
    private string m_description;
    private bool m_moderated;
    private bool m_recordName;
    private bool m_preventServerEmailNotification;
    private string m_webProvider;
    private string m_webProviderAttendURL;
    private string m_webProviderPassword;
    private int m_webProviderType;
    private string m_webProviderUserId;
    private JoinOptions m_joinOption;
    private bool m_muted;
    private bool m_joinable;
    private Member m_myOwn;
    private ContactMember m_creator;
  }
}
