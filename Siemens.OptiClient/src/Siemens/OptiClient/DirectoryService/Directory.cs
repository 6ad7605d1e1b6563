namespace Siemens.OptiClient.DirectoryService
{
  /// <summary>
  /// A directory of a directory service (e.g. the server's users), by its id.
  /// </summary>
  public class Directory
  {
    public Directory(DirectoryService directoryService, string sId, string sText)
    {
      DirectoryService = directoryService;
      Id = sId;
      Text = sText;
    }

    public DirectoryService DirectoryService { get; private set; }

    public string Id { get; private set; }

    public string Text { get; private set; }
  }
}
