namespace Siemens.OptiClient.ILookup
{
  using Siemens.OptiClient.Base;

  /// <summary>
  /// Finds the contacts' addresses that an address (e.g. a caller's number) belongs to.
  /// </summary>
  public interface ILookup
  {
    CommAddr[] GetCommAddrsForUri(Siemens.Runtime.Uri uri, bool bInternational);
  }
}
