namespace Siemens.OptiClient.Base.Contacts
{
  /// <summary>
  /// A contact's place in a group; a contact with no group (Group null) is kept as one of the
  /// user's own.
  /// </summary>
  public class ContactGroup
  {
    public int Cnt { get; internal set; }

    public Contact Contact { get; set; }

    public Group Group { get; set; }
  }
}
