namespace Siemens.OptiClient.Runtime
{
  using System;
  using Microsoft.Win32;

  /// <summary>
  /// Reads the client's settings from its registry key, the user's value first (HKCU), then the
  /// machine's (HKLM), and writes the user's.
  /// </summary>
  public static class Registry
  {
    /// <summary>
    /// The value sName under the client's key as a number; iDefault when neither hive has it or
    /// it is no number. DWORD and string values are both read.
    /// </summary>
    public static int ReadInt32(string sName, int iDefault)
    {
      object value = ReadValue(Microsoft.Win32.Registry.CurrentUser, sName);
      if (value == null)
        value = ReadValue(Microsoft.Win32.Registry.LocalMachine, sName);

      int iValue;
      if (value != null && Int32.TryParse(value.ToString(), out iValue))
        return iValue;
      return iDefault;
    }

    /// <summary>
    /// The value sName under the client's key as text; sDefault when neither hive has it.
    /// </summary>
    public static string ReadString(string sName, string sDefault)
    {
      object value = ReadValue(Microsoft.Win32.Registry.CurrentUser, sName) ?? ReadValue(Microsoft.Win32.Registry.LocalMachine, sName);
      return value != null ? value.ToString() : sDefault;
    }

    public static string Read(string sName, string sDefault)
    {
      return ReadString(sName, sDefault);
    }

    /// <summary>
    /// The value sName of the subkey sSubKey of the client's key as text; sDefault when neither hive has it.
    /// </summary>
    public static string Read(string sSubKey, string sName, string sDefault)
    {
      foreach (RegistryKey root in new[] { Microsoft.Win32.Registry.CurrentUser, Microsoft.Win32.Registry.LocalMachine })
      {
        using (RegistryKey key = root.OpenSubKey(Application.RegistryKeyPath + "\\" + sSubKey))
        {
          object value = key != null ? key.GetValue(sName) : null;
          if (value != null)
            return value.ToString();
        }
      }
      return sDefault;
    }

    /// <summary>
    /// Sets the user's value sName under the client's key (HKCU) as a DWORD.
    /// </summary>
    public static void WriteInt32(string sName, int iValue)
    {
      using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Application.RegistryKeyPath))
      {
        key.SetValue(sName, iValue, RegistryValueKind.DWord);
      }
    }

    private static object ReadValue(RegistryKey root, string sName)
    {
      try
      {
        using (RegistryKey key = root.OpenSubKey(Application.RegistryKeyPath))
        {
          return key != null ? key.GetValue(sName) : null;
        }
      }
      catch (Exception)
      {
        // a key that can't be read counts as a missing value
        return null;
      }
    }
  }
}
