namespace Siemens.OptiClient.DirectoryService
{
  using System.Collections.Generic;

  /// <summary>
  /// The criteria of a search; a contact found by any of them (OR) or all of them (AND).
  /// </summary>
  public class SearchFilter : List<SearchCriteria>
  {
    public SearchFilter(Operation eOperation)
    {
      Operation = eOperation;
    }

    public Operation Operation { get; private set; }
  }
}
