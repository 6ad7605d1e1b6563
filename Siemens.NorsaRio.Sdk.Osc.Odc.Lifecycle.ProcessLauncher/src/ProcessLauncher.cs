using System;
using System.Diagnostics;
using System.IO;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
using Siemens.NorsaRio.Sdk.Osc.Windows;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle.ProcessLauncher
{
    public static class ProcessLauncher
    {
 
        private static string ODC_CMD_LINE_ARGUMENTS = "-nosplash";


        private static LogDispatcher log = LogDispatcher.Instance;

        public static string getProgramName()
        {
            string programName = OdcConfig.getProgramNameFromSdkConfiguration();
            if (string.IsNullOrEmpty(programName))
            {
                programName = OdcConfig.getDefaultProgramName();
            }
            return programName;
        }

        public static string getAppLocation()
        {
            string foundPath = Utils.readRegistry(RegistryRoots.HKEY_LOCAL_MACHINE, OdcConfig.getRegKeyOdc(), OdcConfig.getRegKeyAppPath());
            // A configured program name replaces both the default appendix and the default program
            // name, so it must carry any path part below the registry location.
            string programName = OdcConfig.getProgramNameFromSdkConfiguration();
            if (string.IsNullOrEmpty(programName))
            {
                // The registry value is joined directly to the appendix and the program name, with
                // no separator added, so any separator must already be part of these values.
                foundPath += OdcConfig.getDefaultPathAppendix();
                foundPath += OdcConfig.getDefaultProgramName();
            }
            else
            {
                foundPath += programName;
            }
            return foundPath;
        }

        public static void Launch(string ipcEndpoint)
        {
            try
            {
                log.info("Process Launcher starting Application: " + ipcEndpoint);
                if (File.Exists(ipcEndpoint))
                {
                    log.debug("Starting ODC with command line argument " + ipcEndpoint);
                    // Process.Start returns null when no new process is created, for example when
                    // an existing process is reused, so null is logged rather than treated as an
                    // error.
                    Process p = Process.Start(ipcEndpoint, ODC_CMD_LINE_ARGUMENTS);
                    if (p != null)
                    {
                        // Reading Handle and HasExited can throw if the process cannot be
                        // accessed; the catch below then reports the launch as failed even though
                        // the process may have started.
                        log.info("Start Process returned Handle = " + p.Handle.ToString() + " with Exit Status = " + p.HasExited.ToString());
                    }
                    else
                    {
                        log.info("Start Process returned NULL.");
                    }

                }
                else
                {
                    log.error("Error launching ODC application, file not found.");
                    throw new SDKRuntimeException("Error launching ODC application, file not found.");
                }
            }
            catch (Exception ex)
            {
                // Also catches the file-not-found exception thrown above, so that case is logged
                // twice and reaches the caller wrapped in a second SDKRuntimeException.
                log.error("Error launching ODC application! {0}", ex);
                throw new SDKRuntimeException("Error launching ODC application!", ex);
            }
        }

        /// <summary>
        /// The checks run in order, add-in first, then delayed-start helper, then the two setups;
        /// the first match returns without launching and without error.
        /// </summary>
        public static void Launch()
        {
            // to avoid starting ODC for PridaLor UC Add-ins
            if (Utils.IsPridaLorUcConnector)
            {
                log.warning("PridaLor Add-ins: don't start ODC");
                return;
            }

            // unset if timeout-starter is running
            Process[] Timeoutstarters = Process.GetProcessesByName("Elmerio.PridaLor.TimeoutStarter");
            if (Timeoutstarters != null && Timeoutstarters.Length > 0)
            {
                int iSessionID = Process.GetCurrentProcess().SessionId;
                foreach (Process TimeoutStarter in Timeoutstarters)
                {
                    // Only a helper in the caller's own session blocks the launch; helpers running
                    // in other users' sessions are ignored.
                    if (TimeoutStarter != null && TimeoutStarter.SessionId == iSessionID)
                    {
                        log.warning("Elmerio.PridaLor.TimeoutStarter is running in your session: don't start ODC");
                        return;
                    }
                }
            }

            // unset if current installer is running
            Process[] installers = Process.GetProcessesByName("fusion4office");
            if (installers != null && installers.Length > 0)
            {
                log.warning("setup is running (fusion4office.exe): don't start ODC");
                return;
            }

            // unset if current IBM installer is running
            installers = Process.GetProcessesByName("fusion4notes");
            if (installers != null && installers.Length > 0)
            {
                log.warning("setup is running (fusion4notes.exe): don't start ODC");
                return;
            }

            // If getAppLocation throws, the error is logged and rethrown, so Launch(appLocation)
            // is never called with the empty string.
            string appLocation = "";
            try
            {
                appLocation = getAppLocation();
            }
            catch (Exception e)
            {
                log.error("Error retrieving default ODC application path:  {0}", e);
                throw new SDKRuntimeException("Error retrieving default ODC application path: ", e);
            }
            Launch(appLocation);
        }
    }
}
