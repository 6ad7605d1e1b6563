namespace Siemens.OptiClient.Serialization
{
  /// <summary>
  /// Where and when a parameter's value is kept. Every kind but DONT_STORE is kept under the
  /// client's key when the parameters are written.
  /// </summary>
  public enum StorageRelevancy
  {
    Common,
    CommonAndLocal,
    Client,
    Server,
    Userrelated,
    Connectivity,
    KeepPrivate,
    IMMEDIATE_COMMIT,
    ON_COMMIT,
    DONT_STORE
  }
}
