// Stand-in for the Lync client model (Microsoft.Lync.Model): the contacts the running Lync knows, by SIP address.
namespace Microsoft.Lync.Model
{
  using System.Collections.Generic;

  public class ContactManager
  {
    internal ContactManager()
    {
    }

    public ContactSubscription CreateSubscription()
    {
      return new ContactSubscription();
    }

    /// <summary>
    /// The contact of the address; the same one for the same address.
    /// </summary>
    public Contact GetContactByUri(string sUri)
    {
      lock (m_contacts)
      {
        Contact contact;
        if (!m_contacts.TryGetValue(sUri, out contact))
          m_contacts[sUri] = contact = new Contact(sUri);
        return contact;
      }
    }

    private readonly Dictionary<string, Contact> m_contacts = new Dictionary<string, Contact>();
  }
}
