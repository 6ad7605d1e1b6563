// Stand-in for the Lync client model (Microsoft.Lync.Model): a subscription to the information of some contacts.
namespace Microsoft.Lync.Model
{
  using System.Collections.Generic;

  public enum ContactSubscriptionRefreshRate
  {
    Low,
    Medium,
    High
  }

  public class ContactSubscription
  {
    internal ContactSubscription()
    {
    }

    public IList<Contact> Contacts
    {
      get { lock (m_contacts) return m_contacts.ToArray(); }
    }

    public ContactInformationType[] SubscribedContactInformation { get; private set; }

    public void AddContact(Contact contact)
    {
      lock (m_contacts)
        if (!m_contacts.Contains(contact))
          m_contacts.Add(contact);
    }

    /// <summary>
    /// Ignores the refresh rate and only stores the types; the real Subscribe starts presence
    /// updates.
    /// </summary>
    public void Subscribe(ContactSubscriptionRefreshRate eRefreshRate, IEnumerable<ContactInformationType> informationTypes)
    {
      SubscribedContactInformation = new List<ContactInformationType>(informationTypes).ToArray();
    }

    public void Unsubscribe()
    {
      SubscribedContactInformation = null;
    }

    private readonly List<Contact> m_contacts = new List<Contact>();
  }
}
