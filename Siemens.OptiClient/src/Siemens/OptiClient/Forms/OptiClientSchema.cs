namespace Siemens.OptiClient.Forms
{
  using System;
  using System.Drawing;
  using System.IO;
  using System.Reflection;

  /// <summary>
  /// The pictures of the client's scheme, embedded in its parts.
  /// </summary>
  public static class OptiClientSchema
  {
    /// <summary>
    /// The picture embedded under sName (e.g. "Refresh.OfficePhoneToolbar_en_24x24_32") in a
    /// loaded part; null when no part holds it.
    /// </summary>
    public static Image LoadImage(string sName)
    {
      foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
      {
        if (assembly.IsDynamic)
          continue;
        foreach (string sResource in assembly.GetManifestResourceNames())
        {
          if (Path.GetFileNameWithoutExtension(sResource).EndsWith(sName, StringComparison.OrdinalIgnoreCase))
          {
            using (Stream stream = assembly.GetManifestResourceStream(sResource))
              return new Bitmap(stream);
          }
        }
      }
      return null;
    }
  }
}
