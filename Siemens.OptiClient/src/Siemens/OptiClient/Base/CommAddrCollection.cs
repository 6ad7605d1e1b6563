/*
 * Holds addresses in a locked list without duplicates. Queries filter a copy taken through Items,
 * so each one sees the list as it was at that moment.
 */
namespace Siemens.OptiClient.Base
{
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// The communication addresses of the contacts.
  /// </summary>
  public class CommAddrCollection
  {
    public CommAddr[] Items
    {
      get { lock (m_items) return m_items.ToArray(); }
    }

    public void Add(CommAddr commaddr)
    {
      lock (m_items)
      {
        // CommAddr does not override Equals, so this compares references: a separate object with
        // the same values is still added.
        if (!m_items.Contains(commaddr))
          m_items.Add(commaddr);
      }
    }

    /// <summary>
    /// An address already held is left as it is, not replaced.
    /// </summary>
    public void Update(CommAddr commaddr)
    {
      Add(commaddr);
    }

    /// <summary>
    /// Forgets every address when the client ends.
    /// </summary>
    public void ClearForShutdown()
    {
      lock (m_items)
        m_items.Clear();
    }

    public void Remove(CommAddr commaddr)
    {
      lock (m_items)
        m_items.Remove(commaddr);
    }

    public CommAddr[] GetItemsByContact(int iCnt)
    {
      return Items.Where(c => c.ContactId == iCnt).ToArray();
    }

    public CommAddr[] GetItemsByInternationalId(string sInternationalId, string sFormat)
    {
      return Items.Where(c => c.InternationalValue == sInternationalId && c.Format == sFormat).ToArray();
    }

    private readonly List<CommAddr> m_items = new List<CommAddr>();
  }
}
