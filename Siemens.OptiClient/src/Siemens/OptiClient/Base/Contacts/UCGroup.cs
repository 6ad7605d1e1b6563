namespace Siemens.OptiClient.Base.Contacts
{
  using System.Collections.Generic;

  /// <summary>
  /// A group or team of the user on the UC server, with its contacts.
  /// </summary>
  public class UCGroup
  {
    public UCGroup(string sId, string sName)
    {
      GroupId = sId;
      Name = sName;
    }

    public string GroupId { get; private set; }

    public string Name { get; private set; }

    public Contact[] Contacts
    {
      get { lock (m_contacts) return m_contacts.ToArray(); }
    }

    public void AddContact(Contact contact)
    {
      lock (m_contacts)
        if (!m_contacts.Contains(contact))
          m_contacts.Add(contact);
    }

    public override string ToString()
    {
      return Name + " (" + GroupId + ")";
    }

    private readonly List<Contact> m_contacts = new List<Contact>();
  }
}
