/*
 * Every value goes through a base key opened in the chosen hive and registry view, so a caller can
 * read a 64-bit or 32-bit view whatever the process bitness. Reads return the caller's default
 * when either the key or the value is absent. Writes go to HKCU only.
 */
using Microsoft.Win32;

namespace Siemens.NorsaRio.Office.Common
{
    /// <summary>
    /// Reads and writes values of the add-in's registry keys, per user (HKCU) or per machine (HKLM),
    /// in the given registry view.
    /// </summary>
    public static class RegistryWrapper
    {
        public static object GetValueForUser(string keyPath, string name, object defaultValue, RegistryView view = RegistryView.Default)
        {
            return GetValue(RegistryHive.CurrentUser, keyPath, name, defaultValue, view);
        }

        public static object GetValueForSystem(string keyPath, string name, object defaultValue, RegistryView view = RegistryView.Default)
        {
            return GetValue(RegistryHive.LocalMachine, keyPath, name, defaultValue, view);
        }

        /// <summary>
        /// Passes null as the default, so a missing key and a missing value both come back as null
        /// and count as absent.
        /// </summary>
        public static bool ValueExistsForUser(string keyPath, string name, RegistryView view = RegistryView.Default)
        {
            return GetValue(RegistryHive.CurrentUser, keyPath, name, null, view) != null;
        }

        public static bool ValueExistsForSystem(string keyPath, string name, RegistryView view = RegistryView.Default)
        {
            return GetValue(RegistryHive.LocalMachine, keyPath, name, null, view) != null;
        }

        public static void SetValueForUser(string keyPath, string name, object value, RegistryValueKind kind, RegistryView view = RegistryView.Default)
        {
            // CreateSubKey opens the key or creates every missing level of keyPath. Both keys are
            // disposed when the write returns.
            using (RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, view))
            using (RegistryKey key = root.CreateSubKey(keyPath))
            {
                key.SetValue(name, value, kind);
            }
        }

        private static object GetValue(RegistryHive hive, string keyPath, string name, object defaultValue, RegistryView view)
        {
            using (RegistryKey root = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey key = root.OpenSubKey(keyPath))
            {
                // A missing key gives defaultValue here; a missing value inside an existing key
                // gives it through GetValue's own default.
                return key == null ? defaultValue : key.GetValue(name, defaultValue);
            }
        }
    }
}
