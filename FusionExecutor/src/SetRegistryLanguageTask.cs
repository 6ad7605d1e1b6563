/*
 * Copies the current user's Communicator language value into the executor's own key under
 * HKEY_CURRENT_USER. execute reads it with readRegistry, which turns each supported value kind
 * into a string, and writes it back with writeRegistry as a string value. A missing source key or
 * value means nothing is written. Both helpers report failure through their return values instead
 * of throwing.
 */
using System;
using Microsoft.Win32;

using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Executor.Properties;


namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class SetRegistryLanguageTask : AbstractExecutionTask
    {
        public SetRegistryLanguageTask(String cmdArg, String locale, String custom, String mode) : base(cmdArg, locale, custom, mode) { }

        public override void execute()
        {
            log.info("cmdSetRegistryLanguage()");
            try
            {
                string language = readRegistry(Registry.CurrentUser, @"Software\Microsoft\Communicator", "Language");
                // null means the source key or value is missing or could not be read; in that case
                // nothing is written and no message is shown.
                if (language != null)
                {
                    bool result = writeRegistry(Registry.CurrentUser, @"SOFTWARE\Siemens\FusionExecutor", "Language", language);
                    log.error("Result set Registry Language: " + result);
                }
            }
            catch (Exception e)
            {
                log.error("Exception occured when execute set Registry Language:  {0}", e);
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }
        }

        /// <summary>
        /// CreateSubKey opens the sub key or creates it, so a missing path is built. The value is
        /// stored as REG_SZ, the key is closed on both inner paths, and any failure returns false.
        /// </summary>
        public bool writeRegistry(RegistryKey regKey, string subKey, string keyName, string value)
        {
            try
            {
                RegistryKey key = regKey.CreateSubKey(subKey);
                if (key == null)
                {
                    log.info("writeRegistry - sub key does not exist(" + subKey + ")");
                    return false;
                }

                try
                {
                    log.info("writeRegistry SetValue: " + keyName + "Value: " + value.ToString());
                    key.SetValue(keyName, value, RegistryValueKind.String);
                    key.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    log.info("Exception of writeRegistry SetValue()-subkey: " + subKey + ";keyName:" + keyName + ";value:" + value.ToString() + ";exception:" + getExceptionString(exception));
                    key.Close();
                    return false;
                }
            }
            catch (Exception e)
            {
                log.info("Exception of writeRegistry OpenSubKey(): " + subKey + ":" + getExceptionString(e));
                return false;
            }
        }

        /// <summary>
        /// Returns null when the key or value is missing or of an unhandled kind. A missing value
        /// makes GetValueKind throw, which the catch at the end turns into null.
        /// </summary>
        public string readRegistry(RegistryKey regKey, string subKey, string keyName)
        {
            string value = null;
            try
            {
                RegistryKey key = regKey.OpenSubKey(subKey);
                if (key == null)
                {
                    log.info("readRegistry --> error on regKey.OpenSubKey(subKey)");
                    return null;
                }

                switch (key.GetValueKind(keyName))
                {
                    // For binary data only the first byte is kept, as decimal text: bytes {7, 9}
                    // give "7", and an empty array leaves null.
                    case RegistryValueKind.Binary:
                        byte[] binaryValue = (byte[])key.GetValue(keyName);
                        if (binaryValue.Length != 0)
                        {
                            value = Convert.ToString(binaryValue[0]);
                        }
                        break;
                    case RegistryValueKind.DWord:
                        value = key.GetValue(keyName).ToString();
                        break;
                    case RegistryValueKind.String:
                    case RegistryValueKind.ExpandString:
                        value = (string)key.GetValue(keyName);
                        break;
                    // Only the first string of a multi-string is returned; an empty list leaves
                    // null.
                    case RegistryValueKind.MultiString:
                        string[] multiValue = (string[])key.GetValue(keyName);
                        if (multiValue.Length != 0)
                        {
                            value = multiValue[0];
                        }
                        break;
                    case RegistryValueKind.QWord:
                        // The stored 64-bit value is reinterpreted as unsigned, so a stored -1
                        // becomes "18446744073709551615".
                        ulong qwordValue = unchecked((ulong)(long)key.GetValue(keyName));
                        value = qwordValue.ToString();
                        break;
                    default:
                        log.info("readRegistry --> default of switch GetValueKind() ");
                        break;
                }
            }
            catch (Exception)
            {
                log.info("Exception of readRegistry(): " + subKey + ";" + keyName);
            }
            return value;
        }

        /// <summary>
        /// Joins the exception's main properties into one newline-separated string for the log
        /// entries in writeRegistry.
        /// </summary>
        private static string getExceptionString(Exception e)
        {
            string newLine = "\n";
            return "Data: " + e.Data.ToString() + newLine
                + "HelpLink: " + e.HelpLink + newLine
                + "InnerException: " + e.InnerException + newLine
                + "Message: " + e.Message + newLine
                + "Source: " + e.Source + newLine
                + "TargetSite: " + e.TargetSite + newLine
                + "StackTrace: " + e.StackTrace;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }
}
