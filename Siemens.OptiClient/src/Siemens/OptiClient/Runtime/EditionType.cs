namespace Siemens.OptiClient.Runtime
{
  /// <summary>
  /// The editions of the client.
  /// </summary>
  public enum EditionType
  {
    Standard,
    REST
  }
}
