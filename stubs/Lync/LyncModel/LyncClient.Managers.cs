// Stand-in for the Lync client model (Microsoft.Lync.Model): the running Lync's contacts and conversations.
namespace Microsoft.Lync.Model
{
  public partial class LyncClient
  {
    public ContactManager ContactManager
    {
      get { return m_contactManager; }
    }

    public Conversation.ConversationManager ConversationManager
    {
      get { return m_conversationManager; }
    }

    private readonly ContactManager m_contactManager = new ContactManager();

    private readonly Conversation.ConversationManager m_conversationManager = new Conversation.ConversationManager();
  }
}
