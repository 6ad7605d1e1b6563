namespace Siemens.OptiClient.MailboxService
{
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;

  /// <summary>
  /// The user's mailbox: the numbers it knows the user by.
  /// </summary>
  public abstract class MailboxService : Service
  {
    protected MailboxService(Plugin plugin, string sId, MailboxIdentifierManager mailboxIdentifierManager)
      : base(plugin, sId, sId, false)
    {
      MailboxIdentifierManager = mailboxIdentifierManager;
    }

    public MailboxIdentifierManager MailboxIdentifierManager { get; private set; }

    /// <summary>
    /// Told when a new voice mail arrived.
    /// </summary>
    public event System.EventHandler<VoiceMailReceivedEventArgs> VoiceMailReceived;

    protected void OnVoiceMailReceived(VoiceMailReceivedEventArgs e)
    {
      if (VoiceMailReceived != null)
        VoiceMailReceived(this, e);
    }
  }
}
