/*
 * Reads, writes and deletes Windows Registry values for the partial Registry class, both in the
 * process's own registry view and in the explicit 64-bit view, and uses these helpers to publish
 * three context-menu entries (call, ad-hoc conference, scheduled conference) with a name, icon and
 * language argument. setLanguage calls setLanguageLync2010 alone or setLanguageLync2013 followed
 * by setLanguageLync2010, depending on isTypeMocORLync2010. Each of these reads the menu
 * configuration, fills empty texts from resources, writes or deletes each entry's key, rewrites
 * the entry's lang= argument through adaptWinRegistryLang, and then sets its icon. The shared
 * static flag Lync2013_64b decides whether 2013 writes, deletes and language rewrites use the
 * 64-bit view. Read helpers turn every value kind into a string and return null for a missing key,
 * a missing value or an error, so callers test for null instead of catching.
 */
using Microsoft.Win32;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLorFusion.Lync.Exe.Properties;
using System;
using System.Resources;

namespace Siemens.PridaLorFusion.Lync.Exe
{
    public static partial class Registry
    {
        #region worker methods
        /// <summary>
        /// Function check if given registry entry exists
        /// </summary>
        /// <param name="regKey"></param>
        /// <param name="subKey"></param>
        /// <returns></returns>

        public static bool existRegistry(RegistryKey regKey, string subKey)
        {
            // Returns true only when OpenSubKey hands back a key. A missing subkey gives null and
            // any exception, such as lacking read access, also gives false, so false does not tell
            // these cases apart.
            try
            {
                if (regKey.OpenSubKey(subKey) == null)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }//public static bool existRegistry(RegistryKey regKey, string subKey)

        /// <summary>
        /// Function reads Windows Registry value with given key name
        /// for example read install directory info for applet
        /// </summary>
        /// <param name="regKey"></param>
        /// <param name="subKey"></param>
        /// <returns></returns>
        public static string readRegistry(RegistryKey regKey, string subKey, string keyName)
        {
            string keyValue = null;

            try
            {
                // Opens read-only in the view of regKey. For the static Registry.LocalMachine this
                // is the process's own view, so a 32-bit process on 64-bit Windows sees the
                // redirected keys. That is why callers fall back to readRegistry64 when this
                // returns null and MainForm.OS64 is set.
                RegistryKey rk = regKey.OpenSubKey(subKey);
                if (rk == null)
                {
                    return null;
                }
                // GetValueKind throws when the value name does not exist, and that lands in the
                // catch below with keyValue still null. An empty keyName selects the key's default
                // value, as getLyncTitle uses it.
                switch (rk.GetValueKind(keyName))
                {
                    // Only the first byte is returned, as decimal text, e.g. bytes {0x05, 0xFF}
                    // give "5". An empty binary value leaves the result null.
                    case RegistryValueKind.Binary:
                        byte[] regBinValues = (byte[])rk.GetValue(keyName);
                        if (regBinValues.Length > 0)
                        {
                            keyValue = Convert.ToString(regBinValues[0]);
                        }
                        break;
                    // A DWORD is boxed as a signed int, so 4000 gives "4000" and 0xFFFFFFFF gives
                    // "-1". getLyncStartTime passes this text to Convert.ToInt32, and
                    // getLyncAlwaysOnTop and getLyncAutoRun compare it with "0".
                    case RegistryValueKind.DWord:
                        keyValue = rk.GetValue(keyName).ToString();
                        break;
                    // GetValue expands environment variables in an ExpandString by default, so the
                    // caller receives the resolved text rather than the %NAME% form.
                    case RegistryValueKind.String:
                    case RegistryValueKind.ExpandString:
                        keyValue = (string)rk.GetValue(keyName);
                        break;
                    // Only the first line of a multi-string is returned; an empty list leaves
                    // null.
                    case RegistryValueKind.MultiString:
                        string[] regMulti = (string[])rk.GetValue(keyName);
                        if (regMulti.Length > 0)
                        {
                            keyValue = regMulti[0];
                        }
                        break;
                    case RegistryValueKind.QWord:
                        // A QWORD is boxed as long, so it is unboxed as long and then read as
                        // unsigned.
                        ulong regValQWord = unchecked((ulong)(long)rk.GetValue(keyName));
                        // E.g. a stored QWORD of all bits set arrives as long -1 and is returned
                        // as "18446744073709551615".
                        keyValue = regValQWord.ToString();
                        break;
                    // Kinds such as None or Unknown fall through and the method returns null.
                    default:
                        break;
                }//switch (rk.GetValueKind(keyName))
            }//try
            catch (Exception ex)
            {
                string x = ex.Message;
                // Every case assigns keyValue as its last step, so an exception always leaves it
                // null here and the method returns null silently.
                return keyValue;
            }//catch (Exception ex)
            return keyValue;
        }//public static string readRegistry(RegistryKey regKey, string subKey,string keyName)
        /// <summary>
        /// Function reads Windows Registry value with given key name
        /// </summary>
        /// <param name="regKey"></param>
        /// <param name="subKey"></param>
        /// <returns></returns>
        public static string writeRegistry(RegistryKey regKey, string subKey, string keyName)
        {
            // Reads only and writes nothing: it opens the key read-only and converts the value
            // exactly like readRegistry. The one difference is that a failure, including a missing
            // value, is logged as an error.
            string keyValue = null;

            try
            {
                RegistryKey rk = regKey.OpenSubKey(subKey);
                if (rk == null)
                {
                    return null;
                }
                switch (rk.GetValueKind(keyName))
                {
                    case RegistryValueKind.Binary:
                        byte[] regBinValues = (byte[])rk.GetValue(keyName);
                        if (regBinValues.Length > 0)
                        {
                            keyValue = Convert.ToString(regBinValues[0]);
                        }
                        break;
                    case RegistryValueKind.DWord:
                        keyValue = rk.GetValue(keyName).ToString();
                        break;
                    case RegistryValueKind.String:
                    case RegistryValueKind.ExpandString:
                        keyValue = (string)rk.GetValue(keyName);
                        break;
                    case RegistryValueKind.MultiString:
                        string[] regMulti = (string[])rk.GetValue(keyName);
                        if (regMulti.Length > 0)
                        {
                            keyValue = regMulti[0];
                        }
                        break;
                    case RegistryValueKind.QWord:
                        ulong regValQWord = unchecked((ulong)(long)rk.GetValue(keyName));
                        keyValue = regValQWord.ToString();
                        break;
                    default:
                        break;
                }//switch (rk.GetValueKind(keyName))
            }//try
            catch (Exception excep)
            {
                string message = excep.Message;
                log.error("Exception at writeRegistry:" + message);
                return keyValue;
            }//catch (Exception excep)

            return keyValue;
        }//public static string writeRegistry(RegistryKey regKey, string subKey,string keyName)

        /// <summary>
        /// 64-bit version to deal with 64-bit Windows
        /// Function reads Windows Registry value with given key name
        /// for example read install directory info for applet
        /// </summary>
        /// <param name="regKey"></param>
        /// <param name="subKey"></param>
        /// <returns></returns>
        public static string readRegistry64(RegistryKey regKey, string subKey, string keyName)
        {
            string keyValue = null;
            // Only the two static roots LocalMachine and CurrentUser are recognised, compared by
            // reference. Any other key, such as Registry.Users or an opened subkey, falls back to
            // the HKLM hive.
            RegistryHive rkBase = RegistryHive.LocalMachine;

            try
            {
                /* Native module */
                if (regKey == Microsoft.Win32.Registry.LocalMachine)
                    rkBase = RegistryHive.LocalMachine;
                else if (regKey == Microsoft.Win32.Registry.CurrentUser)
                    rkBase = RegistryHive.CurrentUser;
                // OpenBaseKey with Registry64 reaches the native 64-bit view whatever the process
                // bitness; on 32-bit Windows it yields the 32-bit view. The using disposes the
                // subkey handle once the value is read.
                using (RegistryKey rk = RegistryKey.OpenBaseKey(rkBase, RegistryView.Registry64).OpenSubKey(subKey, false))
                {
                    if (rk == null)
                        return null;

                    // Same conversion as readRegistry, but a missing value throws here and is
                    // logged as an error. A fallback lookup for an absent value therefore leaves
                    // an error line in the log.
                    switch (rk.GetValueKind(keyName))
                    {
                        case RegistryValueKind.Binary:
                            byte[] regBinValues = (byte[])rk.GetValue(keyName);
                            if (regBinValues.Length > 0)
                            {
                                keyValue = Convert.ToString(regBinValues[0]);
                            }
                            break;
                        case RegistryValueKind.DWord:
                            keyValue = rk.GetValue(keyName).ToString();
                            break;
                        case RegistryValueKind.String:
                        case RegistryValueKind.ExpandString:
                            keyValue = (string)rk.GetValue(keyName);
                            break;
                        case RegistryValueKind.MultiString:
                            string[] regMulti = (string[])rk.GetValue(keyName);
                            if (regMulti.Length > 0)
                            {
                                keyValue = regMulti[0];
                            }
                            break;
                        case RegistryValueKind.QWord:
                            ulong regValQWord = unchecked((ulong)(long)rk.GetValue(keyName));
                            keyValue = regValQWord.ToString();
                            break;
                        default:
                            break;
                    }//switch (rk.GetValueKind(keyName))
                }//using (RegistryKey rk =RegistryKey.OpenBaseKey(rkBase, RegistryView.Registry64).OpenSubKey(subKey,false))
            }//try
            catch (Exception ex)
            {
                string exceptionMessage = ex.Message;
                log.error("readRegistry64 exception: " + exceptionMessage);
                return keyValue;
            }//catch (Exception ex)
            return keyValue;
        }//public static string readRegistry64(RegistryKey regKey, string subKey,string keyName)

        /// <summary>
        ///Function deletes Windows Registry entry with given sub key
        /// </summary>
        /// <param name="regKey"></param>
        /// <param name="subKey"></param>
        /// <returns></returns>
        public static bool deleteRegistry(RegistryKey regKey, string subKey)
        {
            try
            {
                // Opening writable first means missing write access throws here. For a missing
                // subkey OpenSubKey returns null and DeleteSubKeyTree then throws, so the method
                // reports false. When it succeeds, the key and all of its children are removed.
                using (RegistryKey rk = regKey.OpenSubKey(subKey, true))
                {
                    regKey.DeleteSubKeyTree(subKey);
                    return true;
                }
            }
            catch (Exception exc)
            {
                // Logged at info level, so a menu entry that stays disabled logs this exception on
                // each run once its key is gone.
                log.info("Exception of DeleteSubKeyTree(): {0}; exception: {1}", subKey, exc);
                return false;
            }
        }//public static bool deleteRegistry(RegistryKey regKey, string subKey)

        /// <summary>
        /// Function writes to Windows Registry value with given key name
        /// </summary>
        /// <param name="regKey"></param>
        /// <param name="subKey"></param>
        /// <param name="keyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool writeRegistry(RegistryKey regKey, string subKey, string keyName, string value)
        {
            RegistryKey rkSub;

            try
            {
                // CreateSubKey opens the key for writing, or creates every missing level of the
                // path.
                rkSub = regKey.CreateSubKey(subKey);

                if (rkSub == null)
                {
                    log.info("writeRegistry - sub key does not exist(" + subKey + ")");
                    return false;
                }

                try
                {
                    // A null value throws here and again inside the inner catch, so it ends in the
                    // outer catch and returns false with nothing written.
                    log.info("writeRegistry SetValue: " + keyName + "Value: " + value.ToString());
                    // Always stored as REG_SZ and replaces a value of any other kind. A number
                    // written here is read back through the String case of readRegistry.
                    rkSub.SetValue(keyName, value, RegistryValueKind.String);
                    // Close flushes and releases the handle before success is reported.
                    rkSub.Close();
                    return true;
                }//try 2
                catch (Exception exc)
                {
                    log.info("Exception of writeRegistry SetValue()-subkey: " + subKey + ";keyName:" + keyName + ";value:" + value.ToString() + ";exception:" + exc);
                    rkSub.Close();
                    return false;
                }//try 2
            }//try 1
            catch (Exception exc)
            {
                log.info("Exception of writeRegistry OpenSubKey(): " + subKey + ":" + exc);
                return false;
            }//catch (Exception exc)
        }//public static bool writeRegistry(RegistryKey regKey, string subKey, string keyName, string value)

        /// <summary>
        /// 64-bit version to deal with 64-bit Windows
        /// Function deletes Windows Registry entry with given sub key
        /// </summary>
        /// <param name="regKey"></param>
        /// <param name="subKey"></param>
        /// <returns></returns>
        public static bool deleteRegistry64(RegistryKey regKey, string subKey)
        {
            try
            {
                RegistryHive rkBase = RegistryHive.LocalMachine;

                /* Native module */
                if (regKey == Microsoft.Win32.Registry.LocalMachine)
                    rkBase = RegistryHive.LocalMachine;
                else if (regKey == Microsoft.Win32.Registry.CurrentUser)
                    rkBase = RegistryHive.CurrentUser;
                // DeleteSubKey removes only a key with no children. A key that has subkeys, or one
                // that does not exist, throws and gives false.
                RegistryKey.OpenBaseKey(rkBase, RegistryView.Registry64).DeleteSubKey(subKey);
                return true;
            }
            catch (Exception exc)
            {
                log.info("Exception of DeleteSubKeyTree(): {0}; exception: {1}", subKey, exc);
                return false;
            }
        }//public static bool deleteRegistry64(RegistryKey regKey, string subKey)

        public static bool deleteRegistry64(RegistryKey regKey, string subKey, string key)
        {
            try
            {
                RegistryHive rkBase = RegistryHive.LocalMachine;

                /* Native module */
                if (regKey == Microsoft.Win32.Registry.LocalMachine)
                    rkBase = RegistryHive.LocalMachine;
                else if (regKey == Microsoft.Win32.Registry.CurrentUser)
                    rkBase = RegistryHive.CurrentUser;
                // Unlike the two-argument overload, DeleteSubKeyTree removes the key together with
                // all of its subkeys, in the 64-bit view.
                RegistryKey.OpenBaseKey(rkBase, RegistryView.Registry64).DeleteSubKeyTree(subKey);
                return true;
            }
            catch (Exception exc)
            {
                log.info("Exception of DeleteSubKeyTree(): {0}; exception: {1}", subKey, exc);
                return false;
            }
        }//public static bool deleteRegistry64(RegistryKey regKey, string subKey, string key)


        /// <summary>
        /// 64-bit version to deal with 64-bit Windows
        /// Function writes to Windows Registry value with given key name
        /// </summary>
        /// <param name="regKey"></param>
        /// <param name="subKey"></param>
        /// <param name="keyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool writeRegistry64(RegistryKey regKey, string subKey, string keyName, string value)
        {
            RegistryKey rkSub;
            RegistryHive rkBase = RegistryHive.LocalMachine;

            try
            {
                if (regKey == Microsoft.Win32.Registry.LocalMachine)
                    rkBase = RegistryHive.LocalMachine;
                else if (regKey == Microsoft.Win32.Registry.CurrentUser)
                    rkBase = RegistryHive.CurrentUser;
                // Same as writeRegistry, but the key is created or opened in the native 64-bit
                // view, with the hive mapped as in readRegistry64.
                RegistryKey rk = RegistryKey.OpenBaseKey(rkBase, RegistryView.Registry64);
                rkSub = rk.CreateSubKey(subKey);

                if (rkSub == null)
                {
                    log.info("writeRegistry - sub key does not exist(" + subKey + ")");
                    return false;
                }

                try
                {
                    log.info("writeRegistry SetValue: " + keyName + "Value: " + value.ToString());
                    // Stored as REG_SZ, as in writeRegistry.
                    rkSub.SetValue(keyName, value, RegistryValueKind.String);
                    rkSub.Close();
                    return true;
                }//try 2
                catch (Exception exc)
                {
                    log.info("Exception of writeRegistry SetValue()-subkey: " + subKey + ";keyName:" + keyName + ";value:" + value.ToString() + ";exception:" + exc);
                    rk.Close();
                    return false;
                }//try 2
            }//try 1
            catch (Exception exc)
            {
                log.info("Exception of writeRegistry OpenSubKey(): " + subKey + ":" + exc);
                return false;
            }//catch (Exception exc)
        }//public static bool writeRegistry64(RegistryKey regKey, string subKey, string keyName, string value)
        #endregion
        #region language method
        /// <summary>
        /// country is copied verbatim after "lang=" in each entry's Path value, e.g. "de". All
        /// exceptions end in the catch below, so the caller is never told about a failure.
        /// </summary>
        public static void setLanguage(string country)
        {
            log.debug("setLanguage entry");
            try
            {
                // write the Language entries to registry
                if (Registry.isTypeMocORLync2010())
                {
                    log.debug("setLanguage:call setLanguageLync2010");
                    setLanguageLync2010(country);
                }
                else
                { //Set both Lync 2010 and 2013 properties
                    // The 2013 keys are written before the 2010 keys, so when isTypeMocORLync2010
                    // is false both sets of entries are refreshed.
                    log.debug("setLanguage: first call setLanguageLync2013");
                    setLanguageLync2013(country);
                    log.debug("setLanguage:second call setLanguageLync2010");
                    setLanguageLync2010(country);
                }

            }
            catch (Exception e)
            {
                log.error("setLanguage() Exception while updating registry {0}", e);
            }
            log.debug("setLanguage exit");
        }//public void setLanguage(string country)
        /// <summary>
        /// Rewrites only the lang= argument inside an existing value and leaves the rest of the
        /// text in place. E.g. "C:\App\x.exe /lang=en /id=3" with country "de" becomes
        /// "C:\App\x.exe /lang=de /id=3".
        /// </summary>
        private static void adaptWinRegistryLang(RegistryKey regKey, string key, string property, string country)
        {
            try
            {
                string oldReg = null;
                // The flag is read here for every caller, setLanguageLync2010 included, and
                // chooses the view for both the read and the write-back.
                if (Lync2013_64b)
                {
                    oldReg = readRegistry64(regKey, key, property);
                }
                else
                {
                    oldReg = readRegistry(regKey, key, property);
                }

                if (oldReg != null)
                {
                    // Only the first occurrence of "lang=" is found and replaced; any later one
                    // stays as it was.
                    int pos = oldReg.IndexOf("lang=");
                    if (pos >= 0)
                    { //Found language string
                        log.info("adaptWinRegistryLang() replacing language in key={0}; value={1} at position={2}", key, oldReg, pos);
                        string newReg = oldReg.Substring(0, pos) + "lang=" + country;
                        // The search for the end of the old language starts at pos, so in the
                        // example above endPos lands on the space before "/id=3" and that tail is
                        // appended unchanged.
                        int endPos = oldReg.IndexOf(' ', pos); //go to last character of lang attribute (space following)
                        // With no space after the argument, the rest of the string is dropped,
                        // e.g. "x.exe /lang=en-US" becomes "x.exe /lang=de".
                        if (endPos >= 0)
                        { //Append remaining part
                            newReg += oldReg.Substring(endPos);
                        }

                        // The write-back is REG_SZ even if the value was an ExpandString. Because
                        // the read returned the expanded text, the stored value now holds resolved
                        // paths.
                        if (Lync2013_64b)
                        {
                            writeRegistry64(regKey, key, property, newReg);
                        }
                        else
                        {
                            writeRegistry(regKey, key, property, newReg);
                        }
                    }
                    else
                    {
                        // With no lang= in the value nothing is written, and the entry keeps its
                        // current text.
                        log.info("adaptWinRegistryLang() language missing in key={0}; value={1}", key, oldReg);
                    }
                }
                else
                { //Property not found
                    // A null read covers a missing key, a missing value or a read error alike.
                    log.error("adaptWinRegistryLang() Error opening registry key: " + key);
                }
            }
            catch (Exception e)
            {
                log.error("adaptWinRegistryLang() Exception while updating registry entry: key=" + key + ", property=" + property, e);
            }
        }

        /// <summary>
        /// Function writes Windows Registry keys for applet installation
        /// for applet update (language)
        /// </summary>
        /// <returns>string</returns>
        public static void setLanguageLync2010(string country)
        {
            //Version specific language override
            Menu call = Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.ConfigurationManager.readConfiguration().getCallMenu();
            // These configuration reads happen before the try, so an exception from
            // readConfiguration or a null menu escapes this method and is caught in setLanguage
            // instead.
            Menu adhoc = Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.ConfigurationManager.readConfiguration().getAdHocConfMenu();
            Menu startconf = Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.ConfigurationManager.readConfiguration().getSchedConfMenu();
            log.debug("setLanguageLync2010 entry");

            try
            {
                //Load language strings from resource file if not manually defined config.xml
                if (string.IsNullOrEmpty(call.text))
                    call.text = Resources.MenuPridaLorCall;
                // An empty or missing text from the configuration is replaced by the resource
                // string, so a configured text always takes precedence.
                if (string.IsNullOrEmpty(adhoc.text))
                    adhoc.text = Resources.MenuPridaLorStartConference;
                if (string.IsNullOrEmpty(startconf.text))
                    startconf.text = Resources.MenuPridaLorCreateConference;

                log.info("setLanguage() Writing registry keys");
                // First pass: an enabled entry gets its Name written and its Path language
                // rewritten. A disabled entry has its whole key tree deleted so that the menu item
                // disappears.
                if (!call.disable)
                {
                    writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_CALL, REGKEY_LYNC2010_MENUNAME, call.text);
                    adaptWinRegistryLang(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_CALL, REGKEY_LYNC2010_MENUPATH, country);
                }
                else
                {
                    deleteRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_CALL);
                }
                if (!adhoc.disable)
                {
                    writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_ADHOCCONF, REGKEY_LYNC2010_MENUNAME, adhoc.text);
                    adaptWinRegistryLang(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_ADHOCCONF, REGKEY_LYNC2010_MENUPATH, country);
                }
                else
                {
                    deleteRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_ADHOCCONF);
                }
                if (!startconf.disable)
                {
                    writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_SCHEDCONF, REGKEY_LYNC2010_MENUNAME, startconf.text);
                    adaptWinRegistryLang(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_SCHEDCONF, REGKEY_LYNC2010_MENUPATH, country);
                }
                else
                {
                    deleteRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_SCHEDCONF);
                }

                // getAddInInstallPath checks the Lync key and then the MOC key in HKLM. No
                // separator is inserted, so e.g. "C:\App\" gives
                // "C:\App\images\CallControlCallHook.png", and the install path needs its trailing
                // backslash.
                string installDir = getAddInInstallPath();

                // Second pass sets icons for enabled entries only, because writeRegistry would
                // recreate the keys just deleted for disabled ones. A configured image wins; if
                // neither an image nor the install path is present, SmallIcon keeps its old value.
                if (!call.disable)
                {
                    if (!string.IsNullOrEmpty(call.image))
                        writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_CALL, REGKEY_LYNC2010_MENUICON, call.image);
                    else if (installDir != null)
                        writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_CALL, REGKEY_LYNC2010_MENUICON, installDir + REGVAL_MENUICONCALL);
                }
                if (!adhoc.disable)
                {
                    if (!string.IsNullOrEmpty(adhoc.image))
                        writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_ADHOCCONF, REGKEY_LYNC2010_MENUICON, adhoc.image);
                    else if (installDir != null)
                        writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_ADHOCCONF, REGKEY_LYNC2010_MENUICON, installDir + REGVAL_MENUICONCONF);
                }
                if (!startconf.disable)
                {
                    if (!string.IsNullOrEmpty(startconf.image))
                        writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_SCHEDCONF, REGKEY_LYNC2010_MENUICON, startconf.image);
                    else if (installDir != null)
                        writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_SCHEDCONF, REGKEY_LYNC2010_MENUICON, installDir + REGVAL_MENUICONSTARTCONF);
                }
            }
            catch (Exception e)
            {
                // The error is only logged, so the entries written before the failure stay in the
                // registry while later ones are not updated.
                string exceptionmsg = e.Message;
                log.error("setLanguageLync2010() Exception while updating registry:" + exceptionmsg);
            }
            log.debug("setLanguageLync2010 exit");
        }//public void setLanguageLync2010()

        /// <summary>
        /// Function writes Windows Registry keys for applet installation for Lync 2013
        /// for applet update(language)
        /// </summary>
        /// <returns>string</returns>
        public static void setLanguageLync2013(string country)
        { //Lync 2013 changes

            // Unlike setLanguageLync2010, the configuration is read inside the try, so a
            // configuration failure is logged here and does not reach setLanguage.
            Menu call = null;
            Menu adhoc = null;
            Menu startconf = null;
            log.debug("setLanguageLync2013 entry");

            try
            {
                //Version specific language override
                call = Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.ConfigurationManager.readConfiguration().getCallMenu();
                adhoc = Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.ConfigurationManager.readConfiguration().getAdHocConfMenu();
                startconf = Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.ConfigurationManager.readConfiguration().getSchedConfMenu();

                //Load language strings from resource file if not manually defined config.xml
                if (string.IsNullOrEmpty(call.text))
                    call.text = Resources.MenuPridaLorCall;
                if (string.IsNullOrEmpty(adhoc.text))
                    adhoc.text = Resources.MenuPridaLorStartConference;
                if (string.IsNullOrEmpty(startconf.text))
                    startconf.text = Resources.MenuPridaLorCreateConference;

                log.info("setLanguage() Writing registry keys");
                if (!call.disable)
                {
                    // Lync2013_64b chooses between the 64-bit view and the process view for each
                    // Name write. adaptWinRegistryLang makes the same choice for the Path value.
                    if (Lync2013_64b)
                    {
                        writeRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_CALL, REGKEY_LYNC2010_MENUNAME, call.text);
                    }
                    else
                    {
                        writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_CALL, REGKEY_LYNC2010_MENUNAME, call.text);
                    }
                    adaptWinRegistryLang(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_CALL, REGKEY_LYNC2010_MENUPATH, country);
                }
                else
                { //remove registry
                    if (Lync2013_64b)
                    {
                        deleteRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_CALL);
                    }
                    else
                    {
                        deleteRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_CALL);
                        // In the process-view branch the matching 2010 key is deleted as well, so
                        // a disabled entry is removed under both paths. The 64-bit branch removes
                        // only the 2013 key and uses DeleteSubKey, which fails if that key has
                        // subkeys.
                        deleteRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_CALL); //just in case something changed en route
                    }
                }
                if (!adhoc.disable)
                {
                    if (Lync2013_64b)
                    {
                        writeRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_ADHOCCONF, REGKEY_LYNC2010_MENUNAME, adhoc.text);
                    }
                    else
                    {
                        writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_ADHOCCONF, REGKEY_LYNC2010_MENUNAME, adhoc.text);
                    }
                    adaptWinRegistryLang(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_ADHOCCONF, REGKEY_LYNC2010_MENUPATH, country);
                }
                else
                { //remove registry
                    if (Lync2013_64b)
                    {
                        deleteRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_ADHOCCONF);
                    }
                    else
                    {
                        deleteRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_ADHOCCONF);
                        // Same double deletion as for the call entry: both the 2013 and the 2010
                        // ad-hoc conference keys go when the entry is disabled in the process
                        // view.
                        deleteRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_ADHOCCONF); //just in case something changed en route
                    }
                }
                if (!startconf.disable)
                {
                    if (Lync2013_64b)
                    {
                        writeRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_SCHEDCONF, REGKEY_LYNC2010_MENUNAME, startconf.text);
                    }
                    else
                    {
                        writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_SCHEDCONF, REGKEY_LYNC2010_MENUNAME, startconf.text);
                    }
                    adaptWinRegistryLang(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_SCHEDCONF, REGKEY_LYNC2010_MENUPATH, country);
                }
                else
                { //remove registry
                    if (Lync2013_64b)
                    {
                        deleteRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_SCHEDCONF);
                    }
                    else
                    {
                        deleteRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_SCHEDCONF);
                        // Same double deletion for the scheduled-conference entry.
                        deleteRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2010_SCHEDCONF); //just in case something changed en route
                    }
                }

                // Same icon source as in setLanguageLync2010: the configured image first,
                // otherwise the install path plus the relative image file, with no separator
                // added.
                string installDir = getAddInInstallPath();

                // Icons are written only for enabled entries, so the keys deleted above are not
                // recreated through CreateSubKey.
                if (!call.disable)
                {
                    if (!string.IsNullOrEmpty(call.image))
                    {
                        if (Lync2013_64b)
                        {
                            writeRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_CALL, REGKEY_LYNC2010_MENUICON, call.image);
                        }
                        else
                        {
                            writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_CALL, REGKEY_LYNC2010_MENUICON, call.image);
                        }
                    }
                    else if (installDir != null)
                    {
                        if (Lync2013_64b)
                        {
                            writeRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_CALL, REGKEY_LYNC2010_MENUICON, installDir + REGVAL_MENUICONCALL);
                        }
                        else
                        {
                            writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_CALL, REGKEY_LYNC2010_MENUICON, installDir + REGVAL_MENUICONCALL);
                        }
                    }
                }
                if (!adhoc.disable)
                {
                    if (!string.IsNullOrEmpty(adhoc.image))
                    {
                        if (Lync2013_64b)
                        {
                            writeRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_ADHOCCONF, REGKEY_LYNC2010_MENUICON, adhoc.image);
                        }
                        else
                        {
                            writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_ADHOCCONF, REGKEY_LYNC2010_MENUICON, adhoc.image);
                        }
                    }
                    else if (installDir != null)
                    {
                        if (Lync2013_64b)
                        {
                            writeRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_ADHOCCONF, REGKEY_LYNC2010_MENUICON, installDir + REGVAL_MENUICONCONF);
                        }
                        else
                        {
                            writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_ADHOCCONF, REGKEY_LYNC2010_MENUICON, installDir + REGVAL_MENUICONCONF);
                        }
                    }
                }
                if (!startconf.disable)
                {
                    if (!string.IsNullOrEmpty(startconf.image))
                    {
                        if (Lync2013_64b)
                        {
                            writeRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_SCHEDCONF, REGKEY_LYNC2010_MENUICON, startconf.image);
                        }
                        else
                        {
                            writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_SCHEDCONF, REGKEY_LYNC2010_MENUICON, startconf.image);
                        }
                    }
                    else if (installDir != null)
                    {
                        if (Lync2013_64b)
                        {
                            writeRegistry64(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_SCHEDCONF, REGKEY_LYNC2010_MENUICON, installDir + REGVAL_MENUICONSTARTCONF);
                        }
                        else
                        {
                            writeRegistry(Microsoft.Win32.Registry.LocalMachine, REGKEY_LYNC2013_SCHEDCONF, REGKEY_LYNC2010_MENUICON, installDir + REGVAL_MENUICONSTARTCONF);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are only logged, so a partly updated set of 2013 entries can remain;
                // setLanguage still goes on to call setLanguageLync2010 afterwards.
                log.error("setLanguageLync2010() Exception while updating registry {0}", e);
            }
            log.debug("setLanguageLync2013 exit");
        }//public void setLanguageLync2013()
        #endregion
    }//public static partial class Registry
}//namespace Siemens.PridaLorFusion.Lync.Exe
