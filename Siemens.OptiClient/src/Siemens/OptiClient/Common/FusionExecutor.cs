namespace Siemens.OptiClient.Common
{
  using System.IO;

  /// <summary>
  /// The command-line and URL handler of the SDK (FusionExecutor.exe), installed beside the client.
  /// </summary>
  public static class FusionExecutor
  {
    /// <summary>
    /// The path of the handler; false when it is not installed.
    /// </summary>
    public static bool getExecutor(out string sExecutor)
    {
      sExecutor = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "FusionExecutor.exe");
      return File.Exists(sExecutor);
    }
  }
}
