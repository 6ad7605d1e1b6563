namespace Siemens.OptiClient.Base.Contacts
{
  /// <summary>
  /// A group of contacts, from a directory (ExternalSource, ExternalId) or the user's own.
  /// </summary>
  public class Group
  {
    public string Name { get; set; }

    public string Description { get; set; }

    public string ExternalSource { get; set; }

    public string ExternalId { get; set; }
  }
}
