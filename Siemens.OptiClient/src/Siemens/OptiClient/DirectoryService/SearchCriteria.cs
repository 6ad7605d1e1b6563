namespace Siemens.OptiClient.DirectoryService
{
  using System.Collections.Generic;

  /// <summary>
  /// The values one search asks for, by field, and how they combine.
  /// </summary>
  public class SearchCriteria : Dictionary<Criterions, string>
  {
    public SearchCriteria(Operation eOperation)
    {
      Operation = eOperation;
    }

    public Operation Operation { get; private set; }
  }
}
