namespace Siemens.OptiClient.Runtime
{
  using System;
  using System.Reflection;

  /// <summary>
  /// The program's versions and its edition. The edition is the setting "Edition" under the
  /// client's key ("REST" for the edition that speaks to its server only over REST and WebSocket).
  /// </summary>
  public static partial class Application
  {
    public static EditionType CurrentEdition
    {
      get
      {
        EditionType eEdition;
        return Enum.TryParse(Registry.ReadString("Edition", EditionType.Standard.ToString()), true, out eEdition) ? eEdition : EditionType.Standard;
      }
    }

    public static string CurrentEditionText
    {
      get { return CurrentEdition.ToString(); }
    }

    /// <summary>
    /// The version of the program (its assembly version).
    /// </summary>
    public static Version AddInsProductVersion
    {
      get { return (Assembly.GetEntryAssembly() ?? typeof(Application).Assembly).GetName().Version; }
    }

    public static string ProductVersion
    {
      get { return AddInsProductVersion.ToString(); }
    }

    /// <summary>
    /// The program's informational version (its AssemblyInformationalVersion), else ProductVersion.
    /// </summary>
    public static string InfoVersion
    {
      get
      {
        Assembly entry = Assembly.GetEntryAssembly() ?? typeof(Application).Assembly;
        AssemblyInformationalVersionAttribute info = (AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(entry, typeof(AssemblyInformationalVersionAttribute));
        return info != null ? info.InformationalVersion : ProductVersion;
      }
    }

    /// <summary>
    /// Whether chats go through Lync (the setting "UseLyncForChat" is 1).
    /// </summary>
    public static bool UseLyncForChat
    {
      get { return Registry.ReadInt32("UseLyncForChat", 0) == 1; }
    }
  }
}
