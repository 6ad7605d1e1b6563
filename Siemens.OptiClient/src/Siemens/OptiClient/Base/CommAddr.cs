namespace Siemens.OptiClient.Base
{
  using Siemens.Runtime;

  /// <summary>
  /// A communication address of a contact: its description, the address as the user wrote it,
  /// its international form and its format ("tel", "email", "presence", ...).
  /// </summary>
  public class CommAddr
  {
    /// <summary>
    /// The kinds of address a contact may have.
    /// </summary>
    public enum PredefinedUsages
    {
      TelefoneWork,
      TelefoneWork2,
      TelefoneHome,
      TelefoneMobil,
      Mobile2,
      SoftphoneWork,
      EmailWork,
      EmailWork2,
      FaxWork,
      FaxPreferredDefault,
      FaxPreferredHome,
      FaxPreferredLoc,
      ImAddress,
      PreferredAvailable,
      PreferredDefault,
      PreferredHome,
      PreferredLoc,
      PreferredMobile,
      // the kinds of a UC server's contact (Elmerio.OptiClient.ServletServices)
      business,
      business2,
      businessfax,
      email,
      email2,
      home,
      mobile,
      sip,
      video
    }

    public CommAddr(int iContactId, string sDescription, string sUserValue, string sInternationalValue, string sFormat)
    {
      ContactId = iContactId;
      Descr = sDescription;
      UserValue = sUserValue;
      InternationalValue = sInternationalValue;
      Format = sFormat;
      m_status = new PresenceService.Status(sFormat, false, string.Empty, string.Empty);
    }

    public CommAddr(string sAddress, string sFormat, string sDescription)
      : this(0, sDescription, sAddress, sAddress, sFormat)
    {
    }

    public int ContactId { get; set; }

    public string Descr { get; set; }

    public string UserValue { get; set; }

    public string InternationalValue { get; set; }

    public string Format { get; set; }

    public string Usage { get; set; }

    /// <summary>
    /// Whether the user may not change the address (it comes from a directory).
    /// </summary>
    public bool ReadOnly { get; set; }

    /// <summary>
    /// Whether the address's status shows as the contact's picture.
    /// </summary>
    public bool ShowImageOnContact { get; set; }

    /// <summary>
    /// The presence status the address has now.
    /// </summary>
    public PresenceService.Status Status
    {
      get { return m_status; }
      set { m_status = value; }
    }

    /// <summary>
    /// The address: the user's form, else the international one.
    /// </summary>
    public string Address
    {
      get { return string.IsNullOrEmpty(UserValue) ? InternationalValue : UserValue; }
    }

    public string LocalId
    {
      get { return UserValue; }
    }

    public string Text
    {
      get { return Descr; }
    }

    public bool IsPhoneAddress()
    {
      return Format == "tel";
    }

    public Contacts.Contact Contact
    {
      get { return Contacts.ContactManager.Contacts.GetItem(ContactId); }
    }

    /// <summary>
    /// The description the client shows for an address of the kind (the same texts as the
    /// directories' address names).
    /// </summary>
    public static string GetPredefinedDescription(PredefinedUsages eUsage)
    {
      switch (eUsage)
      {
        case PredefinedUsages.TelefoneWork:
          return Lng.GetString("ContactService", "commAddrDescriptionBusiness.Text", "Business Phone");
        case PredefinedUsages.TelefoneWork2:
          return Lng.GetString("ContactService", "commAddrDescriptionBusiness2.Text", "Business Phone 2");
        case PredefinedUsages.TelefoneHome:
          return Lng.GetString("ContactService", "commAddrDescriptionHome.Text", "Home Phone");
        case PredefinedUsages.TelefoneMobil:
        case PredefinedUsages.Mobile2:
          return Lng.GetString("ContactService", "commAddrDescriptionMobile.Text", "Mobile Phone");
        case PredefinedUsages.EmailWork:
          return Lng.GetString("ContactService", "commAddrDescriptionEmail.Text", "Email");
        case PredefinedUsages.EmailWork2:
          return Lng.GetString("ContactService", "commAddrDescriptionEmail2.Text", "Email 2");
        case PredefinedUsages.FaxWork:
          return Lng.GetString("ContactService", "commAddrDescriptionFax.Text", "Fax");
        case PredefinedUsages.ImAddress:
          return Lng.GetString("ContactService", "commAddrDescriptionXMP.Text", "Instant Message");
        default:
          return eUsage.ToString();
      }
    }

    public override string ToString()
    {
      return Address;
    }

    /// <summary>
    /// The address as a URI of its format (e.g. "tel:+4989722").
    /// </summary>
    public static implicit operator Siemens.Runtime.Uri(CommAddr commaddr)
    {
      return commaddr == null ? null : new Siemens.Runtime.Uri(commaddr.Address, commaddr.Format, commaddr.UserValue);
    }

    private PresenceService.Status m_status;
  }
}
