namespace Siemens.OptiClient.PhoneControls.MSGraphContact
{
  /// <summary>
  /// A contact of the user's own Office 365 address book.
  /// </summary>
  public class Contact
  {
    public string Id { get; set; }

    public string DisplayName { get; set; }
  }
}
