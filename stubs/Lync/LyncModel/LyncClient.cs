// Stand-in for the Lync client model (Microsoft.Lync.Model) of a running Lync: the signed-in client and its own contact, in memory.
namespace Microsoft.Lync.Model
{
  using System;

  public partial class LyncClient
  {
    private LyncClient()
    {
      State = ClientState.SignedIn;
      Self = new Self();
    }

    public event EventHandler<ClientStateChangedEventArgs> StateChanged;

    public event EventHandler ClientDisconnected;

    public ClientState State { get; private set; }

    public Self Self { get; private set; }

    /// <summary>
    /// The running client of this user's session.
    /// </summary>
    public static LyncClient GetClient()
    {
      return s_client;
    }

    /// <summary>
    /// The automation of the running client: starts its conversations.
    /// </summary>
    public static Extensibility.Automation GetAutomation()
    {
      return s_automation;
    }

    /// <summary>
    /// Changes the client's state as Lync would (signing in or out); tells StateChanged, and
    /// ClientDisconnected when it becomes Invalid.
    /// </summary>
    public void ChangeState(ClientState eNewState)
    {
      ClientState eOldState = State;
      State = eNewState;
      if (StateChanged != null)
        StateChanged(this, new ClientStateChangedEventArgs(eOldState, eNewState));
      if (eNewState == ClientState.Invalid && ClientDisconnected != null)
        ClientDisconnected(this, EventArgs.Empty);
    }

    private static readonly LyncClient s_client = new LyncClient();

    private static readonly Extensibility.Automation s_automation = new Extensibility.Automation();
  }
}
