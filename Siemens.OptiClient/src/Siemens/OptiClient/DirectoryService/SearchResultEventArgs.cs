namespace Siemens.OptiClient.DirectoryService
{
  using System;
  using Siemens.OptiClient.Base.Contacts;

  /// <summary>
  /// The contacts a search found, for the search's id; IsThreadAbort when it ran out of time.
  /// </summary>
  public class SearchResultEventArgs : EventArgs
  {
    public SearchResultEventArgs(int iSearchId, Contact[] contacts, bool bIsThreadAbort)
    {
      SearchId = iSearchId;
      Contacts = contacts;
      IsThreadAbort = bIsThreadAbort;
    }

    public int SearchId { get; private set; }

    public Contact[] Contacts { get; private set; }

    public bool IsThreadAbort { get; private set; }

    /// <summary>
    /// Whether more results of the search are to come.
    /// </summary>
    public bool IsPending { get; set; }
  }
}
