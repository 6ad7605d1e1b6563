/*
 * Static helpers for Windows process and registry queries. Every process-check overload funnels
 * into isProcessRunningEx, which finds a named process in the caller's session and can close or
 * kill it. The typed registry readers share readRegistryItem, which maps a RegistryRoots value to
 * a hive and opens the key through OpenRegKeyEx; when the plain path fails, OpenRegKeyEx retries
 * under the 32-bit Wow6432Node branch. The only shared state is the static logger and a lazily
 * cached flag built from one registry value.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.NorsaRio.Sdk.Osc.Windows
{
    public class Utils
    {
        /// <summary>
        /// Shared logger used by every method that reports progress or failures.
        /// </summary>
        private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;

        [DllImport("Advapi32.dll", SetLastError = true)]
        private static extern int OpenProcessToken(IntPtr processHandle,
                                            TOKEN_ACCESS desiredAccess, out IntPtr tokenHandle);

        [DllImport("Kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Access-right bits for OpenProcessToken; TOKEN_READ is 0x20000 plus TOKEN_QUERY, and
        /// TOKEN_WRITE is 0x20000 plus the three TOKEN_ADJUST bits 0x80, 0x40 and 0x20.
        /// </summary>
        [Flags]
        private enum TOKEN_ACCESS : uint
        {
            TOKEN_ASSIGN_PRIMARY = 0x00000001,
            TOKEN_DUPLICATE = 0x00000002,
            TOKEN_IMPERSONATE = 0x00000004,
            TOKEN_QUERY = 0x00000008,
            TOKEN_QUERY_SOURCE = 0x00000010,
            TOKEN_ADJUST_PRIVILEGES = 0x00000020,
            TOKEN_ADJUST_GROUPS = 0x00000040,
            TOKEN_ADJUST_DEFAULT = 0x00000080,
            TOKEN_ADJUST_SESSIONID = 0x00000100,
            TOKEN_READ = 0x00020008,
            TOKEN_WRITE = 0x000200E0,
            TOKEN_EXECUTE = 0x00020000,
        }

        /// @brief Checks whether a process with the given file name (including extension) is running in the same windows session and optionally kills it.
        /// @param domain Not used, required for interface purposes
        /// @param ignoreUserCheck Not used, required for interface purposes
        ///
        /// \attention Only processes from the same session are checked. Processes of a different session are ignored.
        public static bool isProcessRunningAndKill(string processName, string user, string domain, bool ignoreUserCheck, bool killprocess)
        {
            // Passes killprocess through; user and domain must not be null, because
            // isProcessRunningEx lowercases them.
            return isProcessRunningEx(processName, user, domain, ignoreUserCheck, killprocess);
        }

        /// @brief Checks whether a process with the given file name (including extension) is running in the same windows session.
        /// @param domain Not used, required for interface purposes
        /// @param ignoreUserCheck Not used, required for interface purposes
        ///
        /// \attention Only processes from the same session are checked. Processes of a different session are ignored.
        public static bool isProcessRunning(string processName, string user, string domain, bool ignoreUserCheck)
        {
            return isProcessRunningEx(processName, user, domain, ignoreUserCheck, false);
        }

        /// @brief Checks whether a process with the given file name (including extension) is running in the same windows session.
        /// @param domain Not used, required for interface purposes
        ///
        /// \attention Only processes from the same session are checked. Processes of a different session are ignored.
        public static bool isProcessRunning(string processName, string user, string domain)
        {
            return isProcessRunningEx(processName, user, domain, false, false);
        }

        /// <summary>
        /// Returns true for the first process with a matching name in the caller's session. It
        /// returns false when none matches or when every candidate throws. With killProcess set, it
        /// closes or kills that one process and still returns true; other matching instances in the
        /// same session are left running.
        /// </summary>
        public static bool isProcessRunningEx(string processName, string user, string domain, bool ignoreUserCheck, bool killProcess)
        {
            log.debug("Check whether the given process is running: " + processName + " ignoreOwner (" + ignoreUserCheck + ")");

            // Limits the error logging to the first failing candidate, so a long process list does
            // not flood the log.
            bool firstFailure = true;


            // A null name gets an ArgumentNullException and an empty name an ArgumentException, so
            // callers can tell the two cases apart.
            if (string.IsNullOrEmpty(processName))
            {
                if (processName == null)
                {
                    throw new ArgumentNullException("Process name must not be null.");
                }
                throw new ArgumentException("Process name must not be empty.");
            }

            // Four characters or fewer leaves no name once the extension is cut: "x.ex" is
            // rejected, while "a.exe" becomes "a".
            if (processName.Length <= 4)
            {
                throw new ArgumentException("Process name must have a file extension.");
            }

            // Candidates are matched against this session ID, so processes in other sessions are
            // never reported or touched.
            int sessionId = System.Diagnostics.Process.GetCurrentProcess().SessionId;
            // The last four characters are cut without checking them, e.g. "notepad.exe" becomes
            // "notepad".
            processName = processName.Substring(0, processName.Length - 4); // skip .exe
            processName = processName.ToLower();
            log.debug("Searching the process: " + processName + ". Session ID is " + sessionId);

            // Both calls throw NullReferenceException on a null argument, before any process is
            // examined.
            user = user.ToLower();
            domain = domain.ToLower();

            // GetProcessesByName expects the name without extension, which is why the suffix is
            // removed above. Under Mono a program's process is found by its command line.
            System.Diagnostics.Process[] procs = Siemens.Diagnostics.Processes.GetProcessesByName(processName);
            log.debug("Number of processes found: " + procs.Length);
            foreach (System.Diagnostics.Process p in procs)
            {
                try
                {
                    log.debug("Checking process " + p.Id + " from session ID (" + p.SessionId + ")");
                    // A candidate from another session is skipped, and the loop moves on to the
                    // next one.
                    if (p.SessionId == sessionId)
                    {
                        log.debug("Process: " + p.ProcessName + " matches the current session ID: " + sessionId);

                        if (killProcess)
                        {
                            log.debug("Stopping current process: " + p.ProcessName);
                            // Asks the process to close gracefully, then waits a fixed five
                            // seconds, which blocks the calling thread whether or not the process
                            // has already exited.
                            p.CloseMainWindow();
                            System.Threading.Thread.Sleep(5 * 1000);
                        }

                        // Forcibly terminates the process only if the graceful close did not end
                        // it within the wait.
                        if (killProcess && (!p.HasExited))
                        {
                            log.debug("Killing current process: " + p.ProcessName);
                            p.Kill();
                        }

                        // Returns on the first match in the session, so at most one process is
                        // closed or killed per call.
                        return true;
                    }
                }
                catch (Exception e)
                {
                    // Any exception from reading a candidate's properties or stopping it is
                    // swallowed so the search can continue; only the first is logged.
                    if (firstFailure == true)
                    {
                        log.debug("Open Token failed for the process: " + p.ProcessName + " error: " + e.Message);
                        firstFailure = false;
                    }
                    continue;
                }
            }
            // Reached only when no candidate in the current session was found without an
            // exception.
            log.debug("The process " + processName + " was not found");
            return false;
        }

        /// <summary>
        /// Returns defaultValue when the key or value is missing or the value is not a string, e.g.
        /// a DWORD value.
        /// </summary>
        public static string readRegistryString(RegistryRoots root, String subKey, string keyName, String defaultValue)
        {
            object val = readRegistryItem(root, subKey, keyName);
            if (val != null && val is string)
            {
                return (string)val;
            }
            return defaultValue;

        }

        /// <summary>
        /// Same lookup as readRegistryString, but returns null instead of a caller-supplied
        /// default.
        /// </summary>
        public static string readRegistry(RegistryRoots root, String subKey, string keyName)
        {
            object val = readRegistryItem(root, subKey, keyName);
            if (val != null && val is string)
            {
                return (string)val;
            }
            return null;
        }

        /// <summary>
        /// A DWORD comes back as Int32 and is returned as is; a string value such as "5" is not
        /// parsed and yields defaultValue.
        /// </summary>
        public static int readRegistryInt32(RegistryRoots root, string subKey, string keyName, int defaultValue)
        {
            object val = readRegistryItem(root, subKey, keyName);
            if (val != null && val is Int32)
            {
                return (Int32)val;
            }
            return defaultValue;
        }
        /// <summary>
        /// Returns the raw value object, or null when the root is unknown, the key or value is
        /// absent, or any exception occurs; exceptions are logged, not rethrown.
        /// </summary>
        private static object readRegistryItem(RegistryRoots root, String subKey, string item)
        {
            object value = null;
            try
            {
                // Accepts forward slashes, e.g. "Software/App" becomes "Software\\App"; a null
                // subKey throws here and ends in the catch, which returns null.
                subKey = subKey.Replace('/', '\\');
                Microsoft.Win32.RegistryKey rk;
                switch (root)
                {
                    // Reached only for values outside the three named hives; HKEY_LOCAL_MACHINE
                    // shares LOCAL_MACHINE's value, so it takes the LOCAL_MACHINE case.
                    default:
                        {
                            return null;
                        }
                    case RegistryRoots.CURRENT_USER:
                        {
                            rk = Microsoft.Win32.Registry.CurrentUser;
                            break;
                        }
                    case RegistryRoots.LOCAL_MACHINE:
                        {
                            rk = Microsoft.Win32.Registry.LocalMachine;
                            break;
                        }
                    case RegistryRoots.CLASSES_ROOT:
                        {
                            rk = Microsoft.Win32.Registry.ClassesRoot;
                            break;
                        }
                }
                Microsoft.Win32.RegistryKey reg_key = OpenRegKeyEx(rk, subKey);
                if (reg_key != null)
                {
                    // With a null default, GetValue yields null for a missing value name, so
                    // callers see the same result as for a missing key.
                    value = reg_key.GetValue(item, null);
                }

            }
            catch (Exception ex)
            {
                log.error("Unable to read Registrykey=" + subKey + ":" + item + ", Exception=" + ex);
            }
            return value;
        }



        /// @brief Determines the directory of the executing assembly
        /// @return Returns the SDK installation directory
        public static string getSDKInstallDir()
        {
            string path = null;
            var uri = new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);

            path = System.IO.Path.GetDirectoryName(uri.LocalPath);
            log.debug("Execute getSDKInstallDir() returns: " + path);
            return path;
        }

        /// \brief Returns the name of the user domain
        public static string getUserDomainName()
        {
            return Environment.UserDomainName;
        }

        /// \brief Returns the user account name
        public static string getUserAccountName()
        {
            return Environment.UserName;
        }

        public static string join(string seperator, string[] stringArray)
        {
            return string.Join(seperator, stringArray);
        }

        /// <summary>
        /// Tries the path as given first. If that fails, it lowercases the path and inserts
        /// Wow6432Node after every "software\\", e.g. "Software\\App" becomes
        /// "software\\Wow6432Node\\app". Registry key names are case-insensitive, so the
        /// lowercasing does not change the lookup. Keys are opened read-only, and any exception
        /// returns null.
        /// </summary>
        private static Microsoft.Win32.RegistryKey OpenRegKeyEx(Microsoft.Win32.RegistryKey rk, string subKey)
        {
            try
            {
                Microsoft.Win32.RegistryKey regKey = rk.OpenSubKey(subKey);
                if (regKey != null)
                {
                    return regKey;
                }
                // A path without "software\\" is retried unchanged apart from case, so it fails
                // again and returns null.
                subKey = subKey.ToLower();
                subKey = subKey.Replace("software\\", "software\\Wow6432Node\\");
                regKey = rk.OpenSubKey(subKey);
                if (regKey != null)
                {
                    return regKey;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Null means not yet determined; once the getter sets a value, later reads return it
        /// without touching the registry again.
        /// </summary>
        private static bool? _isPridaLorUcConnector = null;

        public static bool IsPridaLorUcConnector
        {
            get
            {
                try
                {
                    if (_isPridaLorUcConnector.HasValue) return _isPridaLorUcConnector.Value;
                    // Opens the 32-bit registry view explicitly, so on 64-bit Windows the lookup
                    // reads the redirected branch.
                    var pridaLorOctrl = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32)
                        .OpenSubKey("Software\\Elmerio\\PridaLor");
                    // The ProductName value is uppercased and searched for a fixed marker text; a
                    // missing key, a missing value or a non-matching name all give false.
                    if (pridaLorOctrl != null && pridaLorOctrl.GetValue("ProductName") != null && pridaLorOctrl.GetValue("ProductName").ToString().ToUpper().Contains("UC CONNECTOR"))
                    {
                        _isPridaLorUcConnector = true;
                    }
                    else
                    {
                        _isPridaLorUcConnector = false;
                    }
                }
                catch (Exception)
                {
                    // Any registry failure is cached as false, so the check is not retried for the
                    // rest of the process.
                    _isPridaLorUcConnector = false;
                }
                return _isPridaLorUcConnector.Value;
            }
        }
    }
}
