namespace Siemens.OptiClient.Forms
{
  using System.Drawing;
  using Siemens.OptiClient.Runtime;

  /// <summary>
  /// The colors of the client's windows.
  /// </summary>
  internal static class ColorScheme
  {
    /// <summary>
    /// The default scheme's color (StartupParameter.ColorSchemeToBeDefault, a color name); empty
    /// when none is set or the name is no color.
    /// </summary>
    internal static Color Default
    {
      get
      {
        string name = StartupParameter.ColorSchemeToBeDefault;
        if (string.IsNullOrEmpty(name))
          return Color.Empty;
        Color color = Color.FromName(name);
        return color.IsKnownColor ? color : Color.Empty;
      }
    }
  }
}
