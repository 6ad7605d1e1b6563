namespace Siemens.OptiClient.JournalService
{
  using System;
  using Siemens.OptiClient.Data;
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;
  using Siemens.Runtime;

  /// <summary>
  /// The call journal a provider keeps with its server, in its manager and in the client's local
  /// table.
  /// </summary>
  public abstract class JournalService : Service
  {
    protected JournalService(Plugin plugin, JournalManager journalManager)
      : base(plugin, "JournalService", "JournalService", false)
    {
      JournalManager = journalManager;
    }

    public JournalManager JournalManager { get; private set; }

    /// <summary>
    /// Told when entries came from the server (or were deleted there).
    /// </summary>
    public event EventHandler<JournalReceivedEventArgs> JournalReceived;

    protected void OnJournalReceived(JournalReceivedEventArgs e)
    {
      if (JournalReceived != null)
        JournalReceived(this, e);
    }

    /// <summary>
    /// As OnJournalReceived, for arguments that name the entries.
    /// </summary>
    protected void OnJournalReceivedWithArgs(JournalReceivedEventArgs e)
    {
      OnJournalReceived(e);
    }

    /// <summary>
    /// How many entries the journal keeps.
    /// </summary>
    public virtual int MaxRecords { get; set; }

    /// <summary>
    /// Calls the entry's far end.
    /// </summary>
    public virtual ResultArgs JournalItemUriRequest(JournalItem journalitem)
    {
      return new ResultArgs(false);
    }

    public virtual ResultArgs JournalItemsDeleteRequest(JournalItem[] ajournalitemsDelete)
    {
      return new ResultArgs(false);
    }

    /// <summary>
    /// The client's local tables.
    /// </summary>
    protected static Database Data
    {
      get { return s_data; }
    }

    private static readonly Database s_data = new Database();
  }
}
