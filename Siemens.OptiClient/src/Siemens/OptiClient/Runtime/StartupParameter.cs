namespace Siemens.OptiClient.Runtime
{
  /// <summary>
  /// What the exe read from its command line, set before the client is created and read while it
  /// starts (and by the plug-ins that log on).
  /// </summary>
  public static class StartupParameter
  {
    /// <summary>
    /// -nosplash: start without the splash window.
    /// </summary>
    public static bool SupressSplash { get; set; }

    /// <summary>
    /// -settings: open the options dialog once the client has started.
    /// </summary>
    public static bool OpenSettings { get; set; }

    /// <summary>
    /// -sso: log on with single sign-on.
    /// </summary>
    public static bool SingleSignOn { get; set; }

    /// <summary>
    /// -url: the address of the UC server to log on to.
    /// </summary>
    public static string UcUrl { get; set; }

    /// <summary>
    /// -cookie: the session cookie to log on with.
    /// </summary>
    public static string UcCookie { get; set; }

    /// <summary>
    /// The color scheme used while the user has chosen none (a color name, e.g. "DarkGray").
    /// </summary>
    public static string ColorSchemeToBeDefault { get; set; }
  }
}
