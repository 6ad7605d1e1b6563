namespace Siemens.OptiClient.Base.Contacts
{
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// A contact of the client: names, the communication addresses kept in the contact manager and
  /// free fields (e.g. "SymUserId").
  /// </summary>
  public partial class Contact
  {
    public Contact()
    {
      CustomFields = new CustomFields();
    }

    /// <summary>
    /// The contact's number in the contact manager; 0 until it is added there.
    /// </summary>
    public int Cnt { get; internal set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string Company { get; set; }

    public string Department { get; set; }

    public string City { get; set; }

    /// <summary>
    /// The surname (the same as LastName).
    /// </summary>
    public string Name
    {
      get { return LastName; }
      set { LastName = value; }
    }

    /// <summary>
    /// The street address.
    /// </summary>
    public string Address { get; set; }

    public string RoomNumber { get; set; }

    public string HomePage { get; set; }

    /// <summary>
    /// The state or province.
    /// </summary>
    public string State { get; set; }

    public string Notice { get; set; }

    /// <summary>
    /// What the contact's source keeps about it (e.g. the server's identity of the user).
    /// </summary>
    public string ExternalData { get; set; }

    public System.Drawing.Image Image { get; set; }

    public string ZipCode { get; set; }

    public string Country { get; set; }

    public string ExternalSource { get; set; }

    public string ExternalId { get; set; }

    public CustomFields CustomFields { get; private set; }

    public string FullName
    {
      get { return string.Join(" ", new[] { FirstName, LastName }.Where(s => !string.IsNullOrEmpty(s))); }
    }

    public string Text
    {
      get { return FullName; }
    }

    /// <summary>
    /// The addresses: those of the contact manager once the contact is there, else its own.
    /// </summary>
    public CommAddr[] CommAddrs
    {
      get { return m_commaddrs.ToArray(); }
    }

    public void AddCommAddr(CommAddr commaddr)
    {
      commaddr.ContactId = Cnt;
      m_commaddrs.Add(commaddr);
      if (Cnt > 0)
        ContactManager.CommAddrs.Add(commaddr);
    }

    /// <summary>
    /// Takes the address from the contact only (the contact manager keeps it until it is told).
    /// </summary>
    public void RemoveCommAddrInternal(CommAddr commaddr)
    {
      m_commaddrs.Remove(commaddr);
    }

    public void RemoveCommAddr(CommAddr commaddr)
    {
      m_commaddrs.Remove(commaddr);
      if (Cnt > 0)
        ContactManager.CommAddrs.Remove(commaddr);
    }

    public override string ToString()
    {
      return FullName;
    }

    private readonly List<CommAddr> m_commaddrs = new List<CommAddr>();
  }
}
