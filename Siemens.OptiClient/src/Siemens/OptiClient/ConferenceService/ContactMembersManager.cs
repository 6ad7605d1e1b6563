/*
 * Keeps a conference's contact participants in a locked list. The add and remove requests are left
 * to subclasses, while the protected helpers change the list and report by their result whether it
 * changed. Unlike ConferencesManager, it raises no events.
 */
namespace Siemens.OptiClient.ConferenceService
{
  using System.Collections.Generic;
  using Siemens.OptiClient.Base.Contacts;
  using Siemens.Runtime;

  /// <summary>
  /// The contact participants of a conference.
  /// </summary>
  public abstract class ContactMembersManager
  {
    public Conference Conference { get; internal set; }

    public ContactMember[] Items
    {
      // ToArray builds a new array on each call, so a caller can loop over it while members are
      // added or removed.
      get { lock (m_items) return m_items.ToArray(); }
    }

    public abstract ContactMemberResultArgs AddContactMemberRequest(Contact contact);

    public abstract ResultArgs RemoveContactMemberRequest(ContactMember contactmember);

    /// <summary>
    /// Adds the member; false when it is there already.
    /// </summary>
    protected bool AddContactMember(ContactMember contactmember)
    {
      lock (m_items)
      {
        if (m_items.Contains(contactmember))
          return false;
        m_items.Add(contactmember);
        return true;
      }
    }

    protected bool RemoveContactMember(ContactMember contactmember)
    {
      lock (m_items)
        return m_items.Remove(contactmember);
    }

    private readonly List<ContactMember> m_items = new List<ContactMember>();
  }
}
