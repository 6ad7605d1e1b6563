/*
 * Reads and changes the user's own presence through MocAutomationWrapper and keeps one saved
 * status in a DWORD registry value under the current user's hive. A "busy" request records the
 * status found before it and makes an online user busy. A later "available" request makes the user
 * available only if they are busy and the saved status is not busy, and then resets the saved
 * value to unknown. ReadSaveStatus and WriteStatus wrap the general readRegistry and writeRegistry
 * helpers, which log failures and return null or false instead of throwing. Failures inside
 * setPresenceStatus, including an unsupported state, reach callers as SDKRequestFailedException.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Names;
using Siemens.NorsaRio.Sdk.Osc.Delegates.ThirdPartyPresence;
using System;
using CommunicatorAPI;
using Microsoft.Win32;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Names.Moc
{
    public class ThirdPartyPresenceDelegateImpl : ThirdPartyPresenceDelegate
    {
        private static LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Subkey and value name shared by ReadSaveStatus and WriteStatus, so both methods work on
        /// the same saved status.
        /// </summary>
        private static readonly string REGKEY_ADDINPATH = "SOFTWARE\\Siemens\\FusionExecutor";
        private static readonly string REGVAL_ADDINSTATUS = "Status";

        /// <summary>
        /// True only when the current status equals do-not-disturb.
        /// </summary>
        public bool IsDdnStatus()
        {
            return MocAutomationWrapper.getInstance().GetMyPresenceStatus() == 
                MISTATUS.MISTATUS_DO_NOT_DISTURB ? true : false;
        }

        public void setPresenceStatus(string state)
        {
            try
            {
                switch (state)
                {
                    case "available":
                        MISTATUS myStatus;
                        myStatus = MocAutomationWrapper.getInstance().GetMyPresenceStatus();
                        // Example: an online user gets "busy", so ONLINE is saved and the status
                        // is set to busy; here the status is BUSY and the saved value is ONLINE,
                        // so available is restored. If the user was already busy before the busy
                        // request, BUSY was saved and the status is left as it is.
                        if (myStatus == MISTATUS.MISTATUS_BUSY && ReadSaveStatus() != MISTATUS.MISTATUS_BUSY)
                        {
                            MocAutomationWrapper.getInstance().setMyStatusAvailable();
                        }
                        // The saved state is used up here, so a busy the user chooses later is
                        // saved afresh by the next busy request.
                        WriteStatus(MISTATUS.MISTATUS_UNKNOWN);
                        break;
                    case "busy":
                        myStatus = MocAutomationWrapper.getInstance().GetMyPresenceStatus();
                        // The prior state is saved on a busy request, unless a saved online state
                        // already stands behind the current busy, so the later "available" check
                        // can still restore it.
                        if (!(myStatus == MISTATUS.MISTATUS_BUSY && ReadSaveStatus() == MISTATUS.MISTATUS_ONLINE))
                        {
                            WriteStatus(myStatus);
                        }
                        // Only an online status is changed; away, do-not-disturb and other states
                        // are recorded but left untouched.
                        if (myStatus == MISTATUS.MISTATUS_ONLINE)
                        {
                            MocAutomationWrapper.getInstance().setMyStatusBusy();
                        }
                        break;
                    default:
                        // This exception is thrown inside the try, so callers see it wrapped in
                        // SDKRequestFailedException, the same as a failure of the API.
                        throw new NamesDelegateException("Unsupported Presence State" + state.ToString());
                }
            }
            catch (Exception ne)
            {
                string message = "Unable to set Presence Status using MS Office Communicator API";
                log.error(message, ne);
                throw new SDKRequestFailedException(message, ne);
            }
        }

        public MISTATUS ReadSaveStatus()
        {
            MISTATUS currentStatus = MISTATUS.MISTATUS_UNKNOWN;
            // A missing key or value gives null here, which leaves the result at unknown.
            String stringStatus = readRegistry(Registry.CurrentUser, REGKEY_ADDINPATH, REGVAL_ADDINSTATUS);
            if (stringStatus != null)
            {
                // The stored text is parsed as an integer and cast to MISTATUS; a non-numeric
                // value throws, and this method does not catch that exception.
                currentStatus = (MISTATUS) Convert.ToInt32(stringStatus);
                log.info("ReadRegistry - state is:" + currentStatus.ToString() + ";");             
            }
            return currentStatus;
        }
        public bool WriteStatus(MISTATUS status)
        {
            log.info("WriteStatus - status:" + status.ToString() + ";");
            bool isOK = writeRegistry(Registry.CurrentUser, REGKEY_ADDINPATH, REGVAL_ADDINSTATUS, (int) status);
            if (!isOK) log.info("WriteStatus return False ");
            return isOK;
        }

        public bool writeRegistry(RegistryKey regKey, string subKey, string keyName, Int32 value)
        {
            try
            {
                // CreateSubKey opens the key for writing and creates it if it is absent, so the
                // first write works without any prior setup.
                RegistryKey skey = regKey.CreateSubKey(subKey);
                if (skey == null)
                {
                    log.info("writeRegistry - sub key does not exist(" + subKey +")");
                    return false;
                }
                try
                {
                    log.info("writeRegistry SetValue: " + keyName + "Value: " + value.ToString());
                    // Stored as a DWORD, which readRegistry turns back into its decimal text; for
                    // example, 2 becomes "2".
                    skey.SetValue(keyName, value, RegistryValueKind.DWord);
                    skey.Close();
                    return true;
                }
                catch (System.Exception e)
                {
                    log.info("Exception of writeRegistry SetValue()-subkey: " + subKey + ";keyName:" + keyName + ";value:" +
                             value.ToString() + ";exception:" + getExceptionString(e));
                    skey.Close();
                    return false;
                }
            }
            catch (System.Exception e)
            {
                log.info("Exception of writeRegistry OpenSubKey(): " + subKey + ":" + getExceptionString(e));
                return false;
            }
        }

        public string readRegistry(RegistryKey regKey, string subKey, string keyName)
        {
            String strRet = null;
            try
            {
                RegistryKey skey = regKey.OpenSubKey(subKey);
                if (skey == null)
                {
                    log.info("readRegistry --> error on regKey.OpenSubKey(subKey)");
                    return null;
                }                   
                RegistryValueKind valuekind;
                // GetValueKind throws when the value is absent; the outer catch logs this, and
                // null is returned.
                valuekind = skey.GetValueKind(keyName);
                switch (valuekind)
                {
                    case RegistryValueKind.Binary:
                        Byte[] byteArray;
                        byteArray = (byte[])skey.GetValue(keyName);
                        // Only the first byte is used; for example, bytes {5, 0} give "5", and an
                        // empty array leaves the result null.
                        if (byteArray.Length > 0)
                            strRet = Convert.ToString(byteArray[0]);
                        break;
                    case RegistryValueKind.DWord:
                        strRet = skey.GetValue(keyName).ToString();
                        break;
                    case RegistryValueKind.String:
                    case RegistryValueKind.ExpandString:
                        strRet = (string)skey.GetValue(keyName);
                        break;
                    case RegistryValueKind.MultiString:
                        String[] stringArray;
                        stringArray = (string[])skey.GetValue(keyName);
                        if (stringArray.Length > 0)
                            strRet = stringArray[0];
                        break;
                    case RegistryValueKind.QWord:
                        UInt64 qw;
                        // A QWORD comes back as a long and is reinterpreted as unsigned before it
                        // is formatted.
                        qw = (UInt64)(long)skey.GetValue(keyName);
                        strRet = qw.ToString();
                        break;
                    default:
                        log.info("readRegistry --> default of switch GetValueKind() ");
                        break;
                }
            }
            catch (System.Exception )
            {
                log.info("Exception of readRegistry(): " + subKey + ";" + keyName);
            }
            return strRet;
        }


        /// <summary>
        /// Builds a multi-line dump of the exception's fields for the registry logs; the
        /// null-conditional calls leave InnerException and TargetSite blank when they are absent.
        /// </summary>
        static private String getExceptionString(System.Exception e)
        {          
            String crLf = "\n";
            return 
                "Data: " + e.Data.ToString() + crLf + 
                "HelpLink: " + e.HelpLink + crLf + 
                "InnerException: " + e.InnerException?.ToString() + crLf + 
                "Message: " + e.Message + crLf + 
                "Source: " + e.Source + crLf + 
                "TargetSite: " + e.TargetSite?.ToString() + crLf + 
                "StackTrace: " + e.StackTrace;
        }
    }
}
