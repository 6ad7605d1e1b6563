/*
 * Static helpers over the Windows registry. They read the per-user settings that GroupPridalor
 * turns into flags, open keys with a fallback to the Wow6432Node branch, and read, write or delete
 * single values. Most of these helpers catch every exception and return a default, null or false.
 * The class also maintains the current user's IM provider entries. SetHostAppName must be called
 * first, because SetDefaultIMProvider and SetIMProviderStatus do nothing while the application
 * name is empty. SetDefaultIMProvider registers or removes this application as default and marks
 * it starting; the SetIMProviderStatus wrappers later overwrite that state.
 */
using System;
using Microsoft.Win32;

namespace fenlaVik
{
    public static class registry
    {
        #region Structures
        /// <summary>
        /// Selects the root hive for ReadItem; any other value makes ReadItem return null.
        /// </summary>
        public enum RegistryRoots
        {
            LocalMachine,
            CurrentUser,
            ClassesRoot
        }
        #endregion Structures


        #region Private const
        /// <summary>
        /// SetDefaultIMProvider leaves an existing default IM app equal to this value in place
        /// instead of overwriting it.
        /// </summary>
        private const string _fenlaVikDebug = "fenlaVik.vshost";
        #endregion


        #region Private static fields
        /// <summary>
        /// Set by SetHostAppName. SetIMProviderStatus and SetDefaultIMProvider do nothing while it
        /// is null or empty.
        /// </summary>
        private static string _appName;
        #endregion Private static fields

        #region Private static methods
        /// <summary>
        /// Returns the value only when the registry holds it as a DWORD, which GetValue returns as
        /// int. A missing key or value, a string such as "1", or a QWORD all give iDefault.
        /// </summary>
        public static int ReadInt32(RegistryRoots eRegistryRoot, string sKey, string sItem, int iDefault)
        {
            object oValue = ReadItem(eRegistryRoot, sKey, sItem);

            if ((oValue != null) && (oValue is int))
            {
                return (int)oValue;
            }

            return iDefault;
        }


        /// <summary>
        /// Converts forward slashes to backslashes, picks the hive, and opens the key through
        /// OpenRegKeyEx, so the Wow6432Node fallback also applies here. Any failure, including an
        /// unknown root, returns null.
        /// </summary>
        private static object ReadItem(RegistryRoots eRegistryRoot, string sKey, string sItem)
        {
            try
            {
                sKey = sKey.Replace('/', '\\');

                RegistryKey rootKey;
                switch (eRegistryRoot)
                {
                    case RegistryRoots.CurrentUser:
                        rootKey = Registry.CurrentUser;
                        break;

                    case RegistryRoots.LocalMachine:
                        rootKey = Registry.LocalMachine;
                        break;

                    case RegistryRoots.ClassesRoot:
                        rootKey = Registry.ClassesRoot;
                        break;

                    default:
                        return null;
                }

                RegistryKey itemKey = OpenRegKeyEx(rootKey, sKey);
                if (itemKey == null)
                {
                    return null;
                }

                return itemKey.GetValue(sItem, null);
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Tries the path as given, then the Wow6432Node branch. For example, SOFTWARE\A\B is
        /// retried as software\Wow6432Node\a\b, which works because key names are case-insensitive.
        /// Returns null when neither opens or an exception occurs.
        /// </summary>
        public static RegistryKey OpenRegKeyEx(RegistryKey rk, string subKey)
        {
            try
            {
                RegistryKey ret = rk.OpenSubKey(subKey);
                if (ret != null)
                {
                    return ret;
                }

                // Lowercasing first lets the case-sensitive Replace match "software\" whatever its
                // original case.
                subKey = subKey.ToLower();
                subKey = subKey.Replace("software\\", "software\\Wow6432Node\\");
                ret = rk.OpenSubKey(subKey);
                if (ret != null)
                {
                    return ret;
                }

            }
            catch
            {
                return null;
            }

            return null;
        }


        /// <summary>
        /// Reads a value under HKEY_LOCAL_MACHINE with the same Wow6432Node fallback and converts
        /// it to text. Returns null if the key or value is missing or an error occurs.
        /// </summary>
        public static string readRegistry(string subKey, string keyName)
        {
            string retVal = null;

            try
            {
                RegistryKey upKey = OpenRegKeyEx(Registry.LocalMachine, subKey);

                if (upKey == null)
                {
                    return null;
                }

                object value = upKey.GetValue(keyName);
                if (value != null)
                {
                    retVal = Convert.ToString(value);
                }
            }
            catch (Exception)
            {

            }

            return retVal;
        }

        /// <summary>
        /// Each of these getters reads one per-user DWORD and defaults to 0, so every setting is
        /// off unless the value exists as a nonzero DWORD.
        /// </summary>
        public static int getDumpContacts()
        {
            int iDumpContacts = 0;

            iDumpContacts = ReadInt32(RegistryRoots.CurrentUser, REGKEY_APPPATH, REGVAL_DUMPCONTACTS, iDumpContacts);

            return iDumpContacts;
        }

        public static int getPersonalUCContacts()
        {
            return ReadInt32(RegistryRoots.CurrentUser, REGKEY_APPPATH, REGVAL_PERSONALCONTACTS, 0);
        }

        public static int getPresenceSubscription()
        {
            int iPresenceSubscription = 0;

            iPresenceSubscription = ReadInt32(RegistryRoots.CurrentUser, REGKEY_APPPATH, REGVAL_FORCEPRESENCESUBSCRIPTION, iPresenceSubscription);

            return iPresenceSubscription;
        }

        public static int getDumpLdapProperties()
        {
            int iDumpLdapProperties = 0;

            iDumpLdapProperties = ReadInt32(RegistryRoots.CurrentUser, REGKEY_APPPATH, REGVAL_DUMPLDAPPRO, iDumpLdapProperties);

            return iDumpLdapProperties;
        }

        /// <summary>
        /// Per-user key read by the four getters above; OpenRegKeyEx also tries its Wow6432Node
        /// form.
        /// </summary>
        private static readonly string REGKEY_APPPATH = @"SOFTWARE\Elmerio\ContactCard";
        private static readonly string REGKEY_APPATH_WOW = @"SOFTWARE\Wow6432Node\Elmerio\ContactCard";

        private static readonly string REGVAL_DUMPCONTACTS = "dumpContacts";
        private static readonly string REGVAL_FORCEPRESENCESUBSCRIPTION = "presenceSub";
        private static readonly string REGVAL_PERSONALCONTACTS = "personalContacts";
        private static readonly string REGVAL_DUMPLDAPPRO = "dumpLdapProperties";

        // To start-stop the PridaLor RenvoMex as IM provider
        private static string APPLICATION_PATH = "contactcardapplication";
        private static readonly string REGKEY_INSTPATH = @"SOFTWARE\Siemens\NorsaRio\AppIntegration\Outlook";
        private static readonly string REGVAL_INSTPATH = "ApplicationPath";

        
        /// <summary>
        /// Per-user IM provider keys: DefaultIMApp names the default application, and each
        /// application's own subkey holds its UpAndRunning state.
        /// </summary>
        private static readonly string REGKEY_CONTACTCARD_DEFAULT_PATH = @"SOFTWARE\IM Providers";
        private static readonly string REGKEY_CONTACTCARD_DEFAULT_ENTRY = "DefaultIMApp";
        private static readonly string REGKEY_CONTACTCARD_OLKLOG_ENTRY = "OfficePresenceLogging";
        private static readonly string REGKEY_CONTACTCARD_PATH = @"SOFTWARE\IM Providers\";
        private static readonly string REGKEY_CONTACTCARD_ENTRY = "UpAndRunning";

        /// <summary>
        /// Thin wrappers that each write one application state through SetIMProviderStatus.
        /// </summary>
        public static void SetIMProviderStatusStarting()
        {
            SetIMProviderStatus(occaInterface.ApplicationState.STATE_STARTING);
        }

        public static void SetIMProviderStatusRunning()
        {
            SetIMProviderStatus(occaInterface.ApplicationState.STATE_RUNNING);
        }

        public static void SetIMProviderStatusStopping()
        {
            SetIMProviderStatus(occaInterface.ApplicationState.STATE_STOPPING);
        }

        /// <summary>
        /// Must be called before SetDefaultIMProvider or SetIMProviderStatus, which return without
        /// writing anything while the name is null or empty.
        /// </summary>
        public static void SetHostAppName(string value)
        {
            _appName = value;
        }

        /// <summary>
        /// Opens the key in the requested view and reports whether it exists; any exception counts
        /// as absent.
        /// </summary>
        public static bool RegistryKeyExists(RegistryHive hive, string key, RegistryView view = RegistryView.Default)
        {
            try
            {
                using (RegistryKey rootKey = RegistryKey.OpenBaseKey(hive, view))
                using (RegistryKey tmpKey = rootKey.OpenSubKey(key))
                {
                    return tmpKey != null;
                }
            }
            catch
            {
                //ignore exceptions
            }
            return false;
        }

        /// <summary>
        /// Opens the key writable and deletes one value. A missing key or value, or lack of access,
        /// makes it return false.
        /// </summary>
        public static bool DeleteRegistryValue(RegistryHive hive, string key, string name, RegistryView view = RegistryView.Default)
        {
            try
            {
                using (RegistryKey rootKey = RegistryKey.OpenBaseKey(hive, view))
                using (RegistryKey tmpKey = rootKey.OpenSubKey(key, true))
                {
                    tmpKey.DeleteValue(name);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns defaultValue when the key or value is missing or any error occurs; a missing key
        /// fails on the null key handle and lands in the catch.
        /// </summary>
        public static object GetRegistryValue(RegistryHive hive, string key, string value, object defaultValue = null, RegistryView view = RegistryView.Default)
        {
            try
            {
                using (RegistryKey rootKey = RegistryKey.OpenBaseKey(hive, view))
                using (RegistryKey tmpKey = rootKey.OpenSubKey(key))
                {
                    return tmpKey.GetValue(value, defaultValue);
                }
            }
            catch
            {
                //does not exist
            }
            return defaultValue;
        }

        /// <summary>
        /// CreateSubKey opens the key writable or creates it together with any missing parent keys;
        /// any failure returns false.
        /// </summary>
        public static bool SetRegistryValue(RegistryHive hive, string key, string name, object value, RegistryView view = RegistryView.Default)
        {
            try
            {
                using (RegistryKey rootKey = RegistryKey.OpenBaseKey(hive, view))
                using (RegistryKey tmpKey = rootKey.CreateSubKey(key))
                {
                    tmpKey.SetValue(name, value);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        //Software\Siemens\NorsaRio\AppIntegration\Outlook\Config - "UseLyncForChat" = 1
        public static bool useMSLyncChatProvider()
        {
            // Reads the 32-bit view of the machine key, and only a non-empty value counts as
            // enabled. A missing value becomes string.Empty and false, while any stored number, 0
            // included, gives true.
            string objRead = registry.GetRegistryValue(RegistryHive.LocalMachine, @"Software\Siemens\NorsaRio\AppIntegration\Outlook\Config", "UseLyncForChat", string.Empty, RegistryView.Registry32).ToString();
            if (objRead.Equals("")) return false;
            else return true;
        }

        //Software\Siemens\NorsaRio\AppIntegration\Outlook\Config - "AllowLyncCallFromFusion" = 1
        public static bool useMSLyncCallProvider()
        {
            // Same presence-only test as the method above, for the call setting.
            string objRead = registry.GetRegistryValue(RegistryHive.LocalMachine, @"Software\Siemens\NorsaRio\AppIntegration\Outlook\Config", "AllowLyncCallFromFusion", string.Empty, RegistryView.Registry32).ToString();
            if (objRead.Equals("")) return false;
            else return true;
        }
        //Software\Siemens\NorsaRio\AppIntegration\Outlook\Config - "UseFenlaVik" = 1
        public static bool useFenlaVikProvider()
        {
            // Same presence-only test; SetDefaultIMProvider uses its result to decide whether this
            // application registers as the default IM app.
            string objRead = registry.GetRegistryValue(RegistryHive.LocalMachine, @"Software\Siemens\NorsaRio\AppIntegration\Outlook\Config", "UseFenlaVik", string.Empty, RegistryView.Registry32).ToString();
            if (objRead.Equals("")) return false;
            else return true;
        }
        

        
        /// <summary>
        /// Writes the state as a DWORD under the current user's subkey for _appName. The subkey
        /// must already exist, for example after SetDefaultIMProvider created it; otherwise the
        /// call only logs. The previous value is read only for the log line.
        /// </summary>
        public static void SetIMProviderStatus(occaInterface.ApplicationState appState)
        {
            if (string.IsNullOrEmpty(_appName))
                return;

            string sValue = null;
            RegistryKey userkey = Registry.CurrentUser;
            string subKey = REGKEY_CONTACTCARD_PATH + _appName;
            RegistryKey upKey = userkey.OpenSubKey(subKey, true);
            if (upKey == null)
            {
                log.Debug("Could not check the application status - error openning registry key: " + subKey);
            }
            else
            {
                object value = upKey.GetValue(REGKEY_CONTACTCARD_ENTRY);
                if (value != null)
                {
                    sValue = Convert.ToString(value);
                }
                log.Debug("ACCA status: " + sValue + ". It will be replaced by " + appState.ToString());
                upKey.SetValue(REGKEY_CONTACTCARD_ENTRY, appState, RegistryValueKind.DWord);
                upKey.Close();
            }
        }

        /// <summary>
        /// Brings the per-user default IM entry in line with useFenlaVikProvider. When off, it
        /// deletes DefaultIMApp only if that entry names this application. When on, it sets
        /// DefaultIMApp to _appName unless the entry already equals _fenlaVikDebug, and sets
        /// OfficePresenceLogging to 0.
        /// </summary>
        public static void SetDefaultIMProvider()
        {
            if (string.IsNullOrEmpty(_appName)) return;

            try
            {
                bool bUse = registry.useFenlaVikProvider();

                object defaultImApp = registry.GetRegistryValue(RegistryHive.CurrentUser, REGKEY_CONTACTCARD_DEFAULT_PATH, REGKEY_CONTACTCARD_DEFAULT_ENTRY);
                bool isEmpty = defaultImApp == null;
                // For example, with DefaultIMApp holding another application's name and the
                // setting off, neither early return applies and nothing is changed.
                bool isEqual = !isEmpty && defaultImApp.ToString() == _appName;

                if (!bUse & isEmpty)
                    return;

                if (!bUse & isEqual)
                { registry.DeleteRegistryValue(RegistryHive.CurrentUser, REGKEY_CONTACTCARD_DEFAULT_PATH, REGKEY_CONTACTCARD_DEFAULT_ENTRY); return; }

                if (bUse)
                {
                    // Any other existing default, including another application's, is overwritten
                    // with _appName.
                    if (isEmpty || !defaultImApp.Equals(_fenlaVikDebug))
                        registry.SetRegistryValue(RegistryHive.CurrentUser, REGKEY_CONTACTCARD_DEFAULT_PATH, REGKEY_CONTACTCARD_DEFAULT_ENTRY, _appName);

                    registry.SetRegistryValue(RegistryHive.CurrentUser, REGKEY_CONTACTCARD_DEFAULT_PATH, REGKEY_CONTACTCARD_OLKLOG_ENTRY, 0);
                    return;
                }
            }
            finally
            {
                // The finally runs on every path past the early _appName check, including the
                // returns and any exception. It creates the application's subkey if needed, so the
                // state is STATE_STARTING afterwards.
                registry.SetRegistryValue(RegistryHive.CurrentUser, REGKEY_CONTACTCARD_PATH + _appName, REGKEY_CONTACTCARD_ENTRY, (int)occaInterface.ApplicationState.STATE_STARTING);
            }

        }

        #endregion Private static methods

        #region log4net
        /// <summary>
        /// Initialized with the other static fields, so its place at the end of the class does not
        /// matter to the methods that log.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("Registry");
        #endregion
    }
}
