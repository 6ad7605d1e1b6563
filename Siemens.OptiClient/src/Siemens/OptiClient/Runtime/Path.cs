namespace Siemens.OptiClient.Runtime
{
  using System;
  using System.IO;

  /// <summary>
  /// The folders the client keeps its files in.
  /// </summary>
  public static class Path
  {
    /// <summary>
    /// The user's data folder of the client (under the roaming application data), made when first asked for.
    /// </summary>
    public static string DataPath
    {
      get
      {
        string sPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PridaLor");
        Directory.CreateDirectory(sPath);
        return sPath;
      }
    }

    /// <summary>
    /// The folder of the client's configuration files (the data folder).
    /// </summary>
    public static string ConfigPath
    {
      get { return DataPath; }
    }
  }
}
