namespace Siemens.OptiClient.DirectoryService
{
  using System.Collections.Generic;
  using Siemens.OptiClient.Base.Contacts;

  /// <summary>
  /// The lookups by one attribute that a provider with a server directory offers; none unless the
  /// provider has a way.
  /// </summary>
  public abstract partial class DirectoryService
  {
    /// <summary>
    /// The contact of the user logged on; null while unknown.
    /// </summary>
    public virtual Contact OwnUser
    {
      get { return null; }
    }

    public virtual IList<Contact> SearchByName(string sName, int iLimit, bool bWithImage = false)
    {
      return new List<Contact>();
    }

    public virtual IList<Contact> SearchByDepartment(string sDepartment, int iLimit, bool bWithImage = false)
    {
      return new List<Contact>();
    }

    public virtual IList<Contact> SearchByNumber(string sNumber, int iLimit, bool bWithImage = false)
    {
      return new List<Contact>();
    }

    public virtual IList<Contact> SearchByEmail(string sEmail, int iLimit, bool bWithImage = false)
    {
      return new List<Contact>();
    }

    public virtual IList<Contact> SearchByImAddress(string sImAddress, int iLimit, bool bWithImage = false)
    {
      return new List<Contact>();
    }

    public virtual Contact SearchByContactId(string sContactId, bool bWithImage = false)
    {
      return null;
    }

    public virtual Contact SearchByONS(string sOnsNumber, bool bWithImage = false)
    {
      return null;
    }

    /// <summary>
    /// Makes the directory's contact with the id known to the client; false when it can't.
    /// </summary>
    public virtual bool CreateContactById(string sContactId)
    {
      return false;
    }

    /// <summary>
    /// Asks for the out-of-office note of the e-mail address; the answer comes as an event.
    /// </summary>
    public virtual void RequestOoO(string sEmail)
    {
    }
  }
}
