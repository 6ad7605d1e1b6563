/*
 * Keeps the client's contacts, contact groups and communication addresses in three shared static
 * lists, each guarded by a lock on its own private list. Adding a contact numbers it, files each
 * of its addresses in CommAddrs under that number and then raises Added. Removing a contact takes
 * its addresses out again and raises Removed. Readers get array snapshots, so lookups run without
 * holding any lock.
 */
namespace Siemens.OptiClient.Base.Contacts
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// The client's contacts, their groups and their communication addresses, in memory.
  /// </summary>
  public static partial class ContactManager
  {
    public static readonly ContactList Contacts = new ContactList();

    public static readonly ContactGroupList ContactGroups = new ContactGroupList();

    public static readonly CommAddrCollection CommAddrs = new CommAddrCollection();

    public class ContactList
    {
      public event ContactEventHandler Added;
      public event ContactEventHandler Removed;

      public Contact[] Items
      {
        get { lock (m_items) return m_items.ToArray(); }
      }

      public Contact Add(Contact contact)
      {
        lock (m_items)
        {
          // Numbers start at 1 and are never reused: after adding three contacts and removing the
          // second, the next contact gets 4, so Cnt stays unique for GetItem.
          contact.Cnt = ++m_iLast;
          m_items.Add(contact);
        }
        // This runs after the lock is released, and each address takes the contact's number as
        // ContactId before it is filed.
        foreach (CommAddr commaddr in contact.CommAddrs)
        {
          commaddr.ContactId = contact.Cnt;
          CommAddrs.Add(commaddr);
        }
        // Handlers run outside the lock, so they may call back into this list.
        if (Added != null)
          Added(this, new ContactEventArgs(contact));
        return contact;
      }

      /// <summary>
      /// Forgets every contact (without telling) when the client ends.
      /// </summary>
      public void ClearForShutdown()
      {
        lock (m_items)
          m_items.Clear();
      }

      public void Remove(Contact contact)
      {
        bool bRemoved;
        lock (m_items)
          bRemoved = m_items.Remove(contact);
        // A contact that was not in the list leaves CommAddrs alone and raises no Removed.
        if (!bRemoved)
          return;
        foreach (CommAddr commaddr in contact.CommAddrs)
          CommAddrs.Remove(commaddr);
        if (Removed != null)
          Removed(this, new ContactEventArgs(contact));
      }

      public Contact GetItem(int iCnt)
      {
        return Items.FirstOrDefault(c => c.Cnt == iCnt);
      }

      public Contact[] GetItemByCustomFields(string sName, string sValue)
      {
        // CustomFields reads a missing field as null, and string.Equals(null, null) is true, so a
        // null sValue matches every contact without that field.
        return Items.Where(c => string.Equals(c.CustomFields[sName], sValue, StringComparison.OrdinalIgnoreCase)).ToArray();
      }

      public Contact GetItemByExternalId(string sExternalId)
      {
        return Items.FirstOrDefault(c => c.ExternalId == sExternalId);
      }

      private readonly List<Contact> m_items = new List<Contact>();
      private int m_iLast;
    }

    public class ContactGroupList
    {
      public ContactGroup[] Items
      {
        get { lock (m_items) return m_items.ToArray(); }
      }

      public ContactGroup Add(ContactGroup group)
      {
        lock (m_items)
        {
          // Groups are numbered by the count, so the first group gets 1 and the second gets 2.
          group.Cnt = m_items.Count + 1;
          m_items.Add(group);
        }
        return group;
      }

      private readonly List<ContactGroup> m_items = new List<ContactGroup>();
    }
  }
}
