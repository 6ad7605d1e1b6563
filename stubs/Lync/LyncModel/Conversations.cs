// Stand-in for the Lync client model (Microsoft.Lync.Model.Conversation): the running Lync's conversations and their modalities.
namespace Microsoft.Lync.Model.Conversation
{
  using System.Collections.Generic;

  public enum ModalityTypes
  {
    InstantMessage,
    AudioVideo,
    ContentSharing
  }

  public enum ModalityState
  {
    Invalid,
    Disconnected,
    Connecting,
    Notified,
    Joining,
    Connected,
    OnHold
  }

  public class Modality
  {
    public ModalityState State { get; internal set; }
  }

  public class Conversation
  {
    internal Conversation()
    {
    }

    public IDictionary<ModalityTypes, Modality> Modalities
    {
      get { return m_modalities; }
    }

    private readonly Dictionary<ModalityTypes, Modality> m_modalities = new Dictionary<ModalityTypes, Modality>();
  }

  public class ConversationManager
  {
    internal ConversationManager()
    {
    }

    public IList<Conversation> Conversations
    {
      get { return m_conversations; }
    }

    /// <summary>
    /// Starts empty, and conversations started through Automation in these stubs are not added,
    /// unlike in Lync.
    /// </summary>
    private readonly List<Conversation> m_conversations = new List<Conversation>();
  }
}
