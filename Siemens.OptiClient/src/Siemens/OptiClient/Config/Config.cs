namespace Siemens.OptiClient.Config
{
  using System.Collections.Generic;
  using Microsoft.Win32;

  /// <summary>
  /// The client's settings by key ("plug-in class/parameter/.../name", lower case), kept under
  /// the client's registry key (HKCU), subkey Config. A value set is read back at once and kept
  /// when Save is called.
  /// </summary>
  public static class Config
  {
    /// <summary>
    /// The value of the key; sDefault when it has none.
    /// </summary>
    public static string GetString(string sKey, string sDefault = null)
    {
      lock (s_pending)
      {
        string sValue;
        if (s_pending.TryGetValue(sKey, out sValue))
          return sValue;
      }
      using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
      {
        object value = key != null ? key.GetValue(sKey) : null;
        return value != null ? value.ToString() : sDefault;
      }
    }

    /// <summary>
    /// Sets the value of the key; it is kept by the next Save.
    /// </summary>
    public static void SetString(string sKey, string sValue)
    {
      lock (s_pending)
      {
        s_pending[sKey] = sValue;
      }
    }

    /// <summary>
    /// Keeps the values set since the last Save.
    /// </summary>
    public static void Save()
    {
      lock (s_pending)
      {
        if (s_pending.Count == 0)
          return;
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
        {
          foreach (KeyValuePair<string, string> pair in s_pending)
            key.SetValue(pair.Key, pair.Value);
          key.Flush();
        }
        s_pending.Clear();
      }
    }

    private static string KeyPath
    {
      get { return Runtime.Application.RegistryKeyPath + @"\Config"; }
    }

    private static readonly Dictionary<string, string> s_pending = new Dictionary<string, string>();
  }
}
