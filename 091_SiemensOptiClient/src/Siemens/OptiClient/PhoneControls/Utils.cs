namespace Siemens.OptiClient.PhoneControls
{
  /// <summary>
  /// What the controls need to know of the UC server the client is logged on to; the provider
  /// that logs on tells its version.
  /// </summary>
  public sealed class Utils
  {
    public static Utils getInstance()
    {
      return s_instance;
    }

    /// <summary>
    /// The version of the UC server logged on to (e.g. 11.0); null while none is known.
    /// </summary>
    public System.Version ServerVersion { get; set; }

    public bool IsUCV11OrHigher()
    {
      return ServerVersion != null && ServerVersion.Major >= 11;
    }

    public bool IsWebClientV10R5FR3OrHigher()
    {
      return ServerVersion != null && ServerVersion >= new System.Version(10, 5, 3);
    }

    private static readonly Utils s_instance = new Utils();
  }
}
