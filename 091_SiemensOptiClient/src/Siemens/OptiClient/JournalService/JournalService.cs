namespace Siemens.OptiClient.JournalService
{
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
    /// How many entries the journal keeps.
    /// </summary>
    public abstract int MaxRecords { get; set; }

    /// <summary>
    /// Calls the entry's far end.
    /// </summary>
    public abstract ResultArgs JournalItemUriRequest(JournalItem journalitem);

    public abstract ResultArgs JournalItemsDeleteRequest(JournalItem[] ajournalitemsDelete);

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
