namespace Siemens.Communication
{
  /// <summary>
  /// A provider of phone lines (for example the SIP softphone).
  /// </summary>
  public interface IServiceProvider
  {
    string Id { get; }

    LineManager LineManager { get; }
  }
}
