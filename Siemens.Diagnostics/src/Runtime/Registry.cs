namespace Siemens.Runtime
{
  using System;
  using Microsoft.Win32;

  /// <summary>
  /// Reads settings from the registry.
  /// </summary>
  public static partial class Registry
  {
    /// <summary>
    /// The hive a value is read from; CurrentUser_LocalMachine reads the user's value first, then the machine's.
    /// </summary>
    public enum RegistryRoots
    {
      LocalMachine,
      HKLM = LocalMachine,
      HK_LM = LocalMachine,
      HKeyLocalMachine = LocalMachine,
      Machine = LocalMachine,
      LOCAL_MACHINE = LocalMachine,
      CurrentUser,
      UserRoot = CurrentUser,
      CurrentUser_LocalMachine,
    }

    /// <summary>
    /// The user's value, else the machine's.
    /// </summary>
    public static int ReadInt32(string sKey, string sName, int iDefault)
    {
      return ReadInt32(RegistryRoots.CurrentUser_LocalMachine, sKey, sName, iDefault, false);
    }

    public static int ReadInt32(RegistryRoots eRoot, string sKey, string sName, int iDefault)
    {
      return ReadInt32(eRoot, sKey, sName, iDefault, false);
    }

    /// <summary>
    /// The value as a number (DWORD or string); iDefault when missing or no number. With
    /// bCreate a missing value is written with iDefault.
    /// </summary>
    public static int ReadInt32(RegistryRoots eRoot, string sKey, string sName, int iDefault, bool bCreate)
    {
      object value = null;
      if (eRoot != RegistryRoots.LocalMachine)
        value = ReadValue(Microsoft.Win32.Registry.CurrentUser, sKey, sName);
      if (value == null && eRoot != RegistryRoots.CurrentUser)
        value = ReadValue(Microsoft.Win32.Registry.LocalMachine, sKey, sName);
      int iValue;
      if (value != null && Int32.TryParse(value.ToString(), out iValue))
        return iValue;
      if (value == null && bCreate)
      {
        RegistryKey root = eRoot == RegistryRoots.LocalMachine ? Microsoft.Win32.Registry.LocalMachine : Microsoft.Win32.Registry.CurrentUser;
        using (RegistryKey key = root.CreateSubKey(sKey))
          key.SetValue(sName, iDefault, RegistryValueKind.DWord);
      }
      return iDefault;
    }

    /// <summary>
    /// The value as text; sDefault when missing. With bCreate a missing value is written with
    /// sDefault.
    /// </summary>
    public static string Read(RegistryRoots eRoot, string sKey, string sName, string sDefault, bool bCreate)
    {
      object value = null;
      if (eRoot != RegistryRoots.LocalMachine)
        value = ReadValue(Microsoft.Win32.Registry.CurrentUser, sKey, sName);
      if (value == null && eRoot != RegistryRoots.CurrentUser)
        value = ReadValue(Microsoft.Win32.Registry.LocalMachine, sKey, sName);
      if (value != null)
        return value.ToString();
      if (bCreate)
      {
        RegistryKey root = eRoot == RegistryRoots.LocalMachine ? Microsoft.Win32.Registry.LocalMachine : Microsoft.Win32.Registry.CurrentUser;
        using (RegistryKey key = root.CreateSubKey(sKey))
          key.SetValue(sName, sDefault);
      }
      return sDefault;
    }

    private static object ReadValue(RegistryKey root, string sKey, string sName)
    {
      try
      {
        using (RegistryKey key = root.OpenSubKey(sKey))
          return key != null ? key.GetValue(sName) : null;
      }
      catch (Exception)
      {
        // a key that can't be read counts as a missing value
        return null;
      }
    }
  }
}
