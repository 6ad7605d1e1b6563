/*
 * Reads, writes and deletes trace settings under HKEY_LOCAL_MACHINE\SOFTWARE\<program>\TRACE,
 * mapping each TraceSettings field to a named registry value. All three public methods build that
 * path from the caller's program sub key and throw ArgumentException for a null or empty one.
 * Registry errors after that point are logged, not thrown. readTraceConfiguration substitutes
 * fixed defaults for values that are absent and returns null when the key itself is missing or a
 * value cannot be converted.
 */
using System;
using PridaLor.Logger;
using Microsoft.Win32;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public static class TraceConfiguration
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Registry value names; readTraceConfiguration and writeTraceConfiguration must use the
        /// same ones for a value to be found again.
        /// </summary>
        private static string REG_KEY_DELETE_X_DAYS_OLD_FILES = "DELETEXDAYSOLDFILES";
        private static string REG_KEY_MAX_FILE_NUMBER = "FILES";
        private static string REG_KEY_DEBUG_LEVEL = "LEVEL";
        private static string REG_KEY_MAX_FILE_SIZE = "MAXFILESIZE";
        private static string REG_KEY_PATH = "PATHFILE";
        private static string REG_KEY_SHOW_THREAD_INFO = "SHOWTHREADINFO";
        private static string REG_KEY_USE_CONTEXT = "USECONTEXT";
        private static string REG_KEY_WRITE_TO_FILE = "WRITETOFILE";

        /// <summary>
        /// Wrapped around the caller's key as SOFTWARE\ + key + \TRACE, e.g. "App" gives
        /// "SOFTWARE\App\TRACE".
        /// </summary>
        private static string REG_SUBKEY_TRACE = @"\TRACE";
        private static string REG_SUBKEY_SW = @"SOFTWARE\";

        /// <summary>
        /// Both arguments are checked before any registry access: an empty key or null settings
        /// throws. CreateSubKey creates the TRACE path if it is missing, and existing values are
        /// overwritten. Writing under HKEY_LOCAL_MACHINE commonly needs elevated rights; a refusal
        /// is caught and logged.
        /// </summary>
        public static void writeTraceConfiguration(string programSubKey, TraceSettings settings)
        {
            if (string.IsNullOrEmpty(programSubKey))
            {
                log.error("Unable to write Trace Settings as there is no valid Programkey provided.");
                throw new ArgumentException("Programkey must not be null or empty");
            }
            if (settings == null)
            {
                log.error("Unable to delete Trace Settings as there are no valid Trace Settings provided.");
                throw new ArgumentException("Trace Settimgs must not be null");
            }
            
            programSubKey = REG_SUBKEY_SW + programSubKey + REG_SUBKEY_TRACE;
            log.info("Write Trace Settings in Registry at Position:" + programSubKey);

            try
            {
                RegistryKey key = getRegistryKey().CreateSubKey(programSubKey);
                key.SetValue(REG_KEY_DELETE_X_DAYS_OLD_FILES, settings.getDeleteTraceFilesAfterDays());
                key.SetValue(REG_KEY_MAX_FILE_NUMBER, settings.getMaxFileNumber());
                key.SetValue(REG_KEY_DEBUG_LEVEL, settings.getDebugLevel());
                // GetHashCode turns each bool into 1 or 0, which Convert.ToBoolean on the read
                // side maps back to true or false. For a size between 0 and int.MaxValue, the
                // Int64 hash equals the size itself: 1048576 is stored as 1048576.
                key.SetValue(REG_KEY_MAX_FILE_SIZE, settings.getMaxFileSize().GetHashCode());
                key.SetValue(REG_KEY_PATH, settings.getPath());
                key.SetValue(REG_KEY_SHOW_THREAD_INFO, settings.isThreadInfoEnabled().GetHashCode());
                key.SetValue(REG_KEY_USE_CONTEXT, settings.isContextEnabled().GetHashCode());
                key.SetValue(REG_KEY_WRITE_TO_FILE, settings.isWriteToFileEnabled().GetHashCode());
            }
            catch (Exception e)
            {
                log.error("Unable to delete Key = " + programSubKey + ", Exception=" + e);
            }
        }

        /// <summary>
        /// DeleteSubKeyTree removes TRACE and everything under it. A TRACE key that does not exist
        /// makes it throw, and that is logged rather than passed on.
        /// </summary>
        public static void deleteTraceConfiguration(string programSubKey)
        {
            if (string.IsNullOrEmpty(programSubKey))
            {
                log.error("Unable to delete Trace Settings as there is no valid Programkey provided.");
                throw new ArgumentException("Programkey must not be null or empty");
            }
            
            programSubKey = REG_SUBKEY_SW + programSubKey + REG_SUBKEY_TRACE;
            log.info("Deleting Trace Settings in Registry at Position: " + programSubKey);
            
            try
            {
                getRegistryKey().DeleteSubKeyTree(programSubKey);
            }
            catch (Exception e)
            {
                log.error("Unable to delete Key = " + programSubKey + ", Exception=" + e);
            }
        }

        /// <summary>
        /// Defaults for absent values are -1 for the numbers, UNKNOWN for the level, "" for the
        /// path and false for the flags. Any conversion exception discards the whole read and
        /// returns null, the same result as a missing key.
        /// </summary>
        public static TraceSettings readTraceConfiguration(string programSubKey)
        {
            int reg_DeleteXDaysOldFiles = -1;
            int reg_FileNumber = -1;
            TraceSettings.LEVEL reg_DebugLevel = TraceSettings.LEVEL.UNKNOWN;
            Int64 reg_MaxFileSize = -1;
            string reg_Path = "";
            bool reg_ShowThreadInfo = false;
            bool reg_UseContext = false;
            bool reg_WriteToFile = false;

            if (string.IsNullOrEmpty(programSubKey))
            {
                log.error("Unable to read Trace Settings as there is no valid Programkey provided.");
                throw new ArgumentException("Programkey must not null or empty");
            }
            
            programSubKey = REG_SUBKEY_SW + programSubKey + REG_SUBKEY_TRACE;
            log.info("Reading Trace Settings in Registry at Position:" + programSubKey);
            
            try
            {
                RegistryKey key = getRegistryKey().OpenSubKey(programSubKey);
                if (key != null)
                {
                    object reg_DeleteXDaysOldFilesRaw = key.GetValue(REG_KEY_DELETE_X_DAYS_OLD_FILES);
                    if (reg_DeleteXDaysOldFilesRaw != null)
                    {
                        reg_DeleteXDaysOldFiles = Convert.ToInt32(reg_DeleteXDaysOldFilesRaw);
                    }

                    object reg_FileNumberRaw = key.GetValue(REG_KEY_MAX_FILE_NUMBER);
                    if (reg_FileNumberRaw != null)
                    {
                        reg_FileNumber = Convert.ToInt32(reg_FileNumberRaw);
                    }

                    object reg_DebugLevelRaw = key.GetValue(REG_KEY_DEBUG_LEVEL);
                    if (reg_DebugLevelRaw != null)
                    {
                        // The text is matched case-insensitively, so "Info" gives INFO. Any other
                        // text, including a number such as 3 read as "3", gives UNKNOWN.
                        switch (Convert.ToString(reg_DebugLevelRaw).ToLower())
                        {
                            case "fatal":
                                reg_DebugLevel = TraceSettings.LEVEL.FATAL;
                                break;
                            case "error":
                                reg_DebugLevel = TraceSettings.LEVEL.ERROR;
                                break;
                            case "warn":
                                reg_DebugLevel = TraceSettings.LEVEL.WARN;
                                break;
                            case "info":
                                reg_DebugLevel = TraceSettings.LEVEL.INFO;
                                break;
                            case "debug":
                                reg_DebugLevel = TraceSettings.LEVEL.DEBUG;
                                break;
                            default:
                                reg_DebugLevel = TraceSettings.LEVEL.UNKNOWN;
                                break;
                        }
                    }

                    object reg_MaxFileSizeRaw = key.GetValue(REG_KEY_MAX_FILE_SIZE);
                    if (reg_MaxFileSizeRaw != null)
                    {
                        reg_MaxFileSize = Convert.ToInt64(reg_MaxFileSizeRaw);
                    }

                    object reg_PathRaw = key.GetValue(REG_KEY_PATH);
                    if (reg_PathRaw != null)
                    {
                        reg_Path = Convert.ToString(reg_PathRaw);
                    }

                    object reg_ShowThreadInfoRaw = key.GetValue(REG_KEY_SHOW_THREAD_INFO);
                    if (reg_ShowThreadInfoRaw != null)
                    {
                        // A DWORD comes back as an int, and Convert.ToBoolean treats any nonzero
                        // value as true.
                        reg_ShowThreadInfo = Convert.ToBoolean(reg_ShowThreadInfoRaw);
                    }

                    object reg_UseContextRaw = key.GetValue(REG_KEY_USE_CONTEXT);
                    if (reg_UseContextRaw != null)
                    {
                        reg_UseContext = Convert.ToBoolean(reg_UseContextRaw);
                    }

                    object reg_WriteToFileRaw = key.GetValue(REG_KEY_WRITE_TO_FILE);
                    if (reg_WriteToFileRaw != null)
                    {
                        reg_WriteToFile = Convert.ToBoolean(reg_WriteToFileRaw);
                    }

                    TraceSettings settings = new TraceSettings(reg_DeleteXDaysOldFiles, reg_FileNumber, reg_DebugLevel,
                        reg_MaxFileSize, reg_Path, reg_ShowThreadInfo, reg_UseContext, reg_WriteToFile);
                    log.debug("Trace Settings: " + settings);
                    return settings;
                }
            }
            catch (Exception e)
            {
                log.error("Unable to read Key = " + programSubKey + ", Exception=" + e);
            }

            return null;
        }

        /// <summary>
        /// The single root for all three public methods; changing it moves every trace read, write
        /// and delete.
        /// </summary>
        private static RegistryKey getRegistryKey()
        {
            return (Registry.LocalMachine);
        }
    }
}
