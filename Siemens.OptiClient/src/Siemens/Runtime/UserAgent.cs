namespace Siemens.Runtime
{
  using System;
  using System.Reflection;

  /// <summary>
  /// The user agent the client names itself with in HTTP requests.
  /// </summary>
  public static class UserAgent
  {
    /// <summary>
    /// "&lt;program&gt;/&lt;version&gt; (&lt;operating system&gt;)".
    /// </summary>
    public static string GetUserAgent()
    {
      AssemblyName program = (Assembly.GetEntryAssembly() ?? typeof(UserAgent).Assembly).GetName();
      return program.Name + "/" + program.Version + " (" + Environment.OSVersion.VersionString + ")";
    }
  }
}
