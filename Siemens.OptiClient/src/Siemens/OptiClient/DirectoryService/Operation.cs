namespace Siemens.OptiClient.DirectoryService
{
  /// <summary>
  /// How the criteria of a search combine (AND, OR) or compare (Equal).
  /// </summary>
  public enum Operation
  {
    AND,
    OR,
    Or = OR,
    Equal
  }
}
