namespace Siemens.OptiClient.Runtime
{
  using System.Collections.Generic;
  using System.Net.NetworkInformation;

  /// <summary>
  /// The DNS settings of the machine.
  /// </summary>
  public static class Dns
  {
    /// <summary>
    /// The DNS suffixes of the network interfaces that are up, each once.
    /// </summary>
    public static List<string> GetNetworkSuffixes()
    {
      List<string> suffixes = new List<string>();
      foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
      {
        if (networkInterface.OperationalStatus != OperationalStatus.Up)
          continue;
        string sSuffix = networkInterface.GetIPProperties().DnsSuffix;
        if (!string.IsNullOrEmpty(sSuffix) && !suffixes.Contains(sSuffix))
          suffixes.Add(sSuffix);
      }
      return suffixes;
    }
  }
}
