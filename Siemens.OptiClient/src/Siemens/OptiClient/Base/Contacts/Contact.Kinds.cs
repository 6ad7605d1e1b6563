namespace Siemens.OptiClient.Base.Contacts
{
  using System;

  /// <summary>
  /// Where a contact comes from, its name as shown and its picture; a change of many fields at
  /// once is told once, when the eventing is resumed.
  /// </summary>
  public partial class Contact
  {
    public enum ContactType
    {
      Personal,
      Domain
    }

    public Contact(ContactType eType)
      : this()
    {
      Type = eType;
    }

    public ContactType Type { get; private set; }

    public string DisplayName { get; set; }

    /// <summary>
    /// The id of the contact's picture on its server.
    /// </summary>
    public string PictureId { get; set; }

    public event EventHandler Changed;

    protected void SuspendEventing()
    {
      m_iSuspended++;
    }

    protected void ResumeEventing()
    {
      if (m_iSuspended > 0 && --m_iSuspended == 0 && Changed != null)
        Changed(this, EventArgs.Empty);
    }

    private int m_iSuspended;
  }
}
