/*
 * Static holder of one process-wide connection to the Fusion client. connect obtains the license
 * and lifecycle delegates and the lifecycle manager, starts the manager, polls until the client
 * reports CONNECTED, then caches the license type and, if asked, the license profile.
 * getLicenseType, getLicenseProfile and checkRequiredFusionVersion read that cached state, so they
 * belong between connect and disconnect. disconnect stops the manager and resets every cached
 * field under a lock.
 */
using System;
using System.Threading;
using Microsoft.Win32;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Lifecycle;


namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class FusionClient
    {
        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private FusionClient()
        {
        }

        public static bool connect()
        {
            return connect(true);
        }

        /// <summary>
        /// Only exceptions lead to a retry, each after a 5 second pause; a polling timeout or a
        /// NONE license returns false at once. The loop runs while i &lt;= 10, so there are at most
        /// 11 attempts: if each one throws, i ends at 11 and the log reads "Fail after Try 11
        /// times".
        /// </summary>
        public static bool connect(bool retrieveProfile)
        {
            int i = 0;
            do
            {
                try
                {
                    log.info("FusionClient.connect(retrieveProfile=" + retrieveProfile + ")");

                    licenseDelegate = LicenseDelegateFactory.getInstance();
                    lifecycleDelegate = LifecycleDelegateFactory.getInstance();
                    lifecycleManager = LifecycleManager.getInstance();

                    // The manager is started before polling, since the connection status is read
                    // through the lifecycle delegate afterwards.
                    lifecycleManager.start();

                    if (waitForODCConnectionAvailable() == ConnectionStatus.CONNECTED)
                    {
                        // Cached so that getLicenseType can answer later without another call to
                        // the client.
                        licenseType = licenseDelegate.getLicense(LicenseName);
                        log.debug("Retrieved License: " + licenseType.ToString());

                        if (licenseType != LicenseType.NONE)
                        {
                            // When skipped, licenseProfile keeps its existing value (null at
                            // startup or after disconnect) and getLicenseProfile fetches it on
                            // demand.
                            if (retrieveProfile)
                            {
                                licenseProfile = licenseDelegate.getLicenseProfile();
                                log.debug("Retrieved Profile: " + (licenseProfile != null ? licenseProfile.ToString() : ""));
                            }
                            return true;
                        }
                        log.error("Unable to retrieve License from PridaLor Fusion Client.");
                        return false;
                    }

                    log.error("Timeout during creation of Connection to PridaLor Fusion Client.");
                    return false;
                }
                catch (Exception exception)
                {
                    log.error("Unable to open Connection to PridaLor Fusion Client:  {0}", exception);
                    log.debug("Request to try again [" + i + "]");

                    // Wait 5 Seconds
                    Thread.Sleep(5000);

                    i++;
                }
            } while (i <= 10);

            log.error("Fail after Try " + i + " times.");
            // Reached only after every attempt threw; clears whatever the failed attempts left
            // set.
            disconnect();
            return false;
        }

        /// <summary>
        /// Also works when nothing is connected: a null manager is only logged and the other fields
        /// are reset regardless, so executeWithFusion can call it after any outcome.
        /// </summary>
        public static void disconnect()
        {
            try
            {
                lock (locker)
                {
                    log.info("Going to disconnect from PridaLor Fusion Client.");

                    if (lifecycleManager != null)
                    {
                        log.info("Stopping Lifecycle Manager.");
                        lifecycleManager.stop();
                        lifecycleManager = null;
                    }
                    else
                    {
                        log.info("Lifecycle Manager already stopped.");
                    }

                    lifecycleDelegate = null;
                    licenseDelegate = null;
                    connectionStatus = ConnectionStatus.DISCONNECTED;
                    licenseType = LicenseType.NONE;
                    licenseProfile = null;
                    log.info("Fusion Executor disconnected.");
                }
            }
            catch (Exception exception)
            {
                log.error("Unable to close Connection to PridaLor Fusion Client:  {0}", exception);
            }
        }

        /// <summary>
        /// Returns the value cached by connect, or NONE when not connected.
        /// </summary>
        public static LicenseType getLicenseType()
        {
            return licenseType;
        }

        /// <summary>
        /// Fetches the profile lazily through the delegate set by connect; on any failure,
        /// including no connection, it logs and returns null.
        /// </summary>
        public static LicenseProfile getLicenseProfile()
        {
            if (licenseProfile == null)
            {
                try
                {
                    licenseProfile = licenseDelegate.getLicenseProfile();
                }
                catch (Exception exception)
                {
                    log.info("Unable to retrieve License Profile: " + exception);
                }
            }
            return licenseProfile;
        }

        /// <summary>
        /// True only when connected and the client's major version is at least requiredVersion; any
        /// error gives false.
        /// </summary>
        public static Boolean checkRequiredFusionVersion(int requiredVersion)
        {
            try
            {
                if ((lifecycleDelegate != null) && (getVersion(lifecycleDelegate.getSWUpdateInfo().getVersion()) >= requiredVersion))
                {
                    return true;
                }
            }
            catch (Exception exception)
            {
                log.error("Unable to determine Fusion Client version, returning false: " + exception);
            }
            return false;
        }

        /// <summary>
        /// Takes the text between the first "(" and the first ")", splits it on '.', and parses the
        /// first part. Example: "x (12.3.4)" gives "12.3.4", then 12. If there are no parentheses
        /// or the part is not a number, the exception is caught and 31 is returned.
        /// </summary>
        private static int getVersion(string versionStr)
        {
            int version = 31;

            try
            {
                log.debug("Full Version String : " + versionStr);

                int start = versionStr.IndexOf("(");
                start++;
                int end = versionStr.IndexOf(")");
                string[] fileVersions = versionStr.Substring(start, end - start).Split('.');
                version = int.Parse(fileVersions[0]);

                log.debug("Found Version : " + version);
            }
            catch (Exception exception)
            {
                log.error("Unable to determine Fusion Client version, using default = 31: " + exception);
            }
            return version;
        }

        /// <summary>
        /// Reads the status once and returns right away unless it is DISCONNECTED; only then does
        /// it poll up to 250 times, 200 ms apart, stopping as soon as CONNECTED is seen. The last
        /// status read is both returned and stored in connectionStatus.
        /// </summary>
        private static ConnectionStatus waitForODCConnectionAvailable()
        {
            int i = 1;

            connectionStatus = lifecycleDelegate.getConnectionStatus();
            if (connectionStatus == ConnectionStatus.DISCONNECTED)
            {
                for (i = 1; i <= waitForODCConnectionRetries; i++)
                {
                    log.info(i + ". Time waiting for connection to PridaLor Fusion Client to be established.");
                    Thread.Sleep(waitForODCConnectionSleeptime);
                    connectionStatus = lifecycleDelegate.getConnectionStatus();
                    if (connectionStatus == ConnectionStatus.CONNECTED) break;
                }
            }
            log.info("PridaLor Fusion Client Connection Status = " + connectionStatus);
            return connectionStatus;
        }

        private static LicenseDelegate licenseDelegate = null;

        private static LifecycleDelegate lifecycleDelegate = null;

        private static LifecycleManager lifecycleManager = null;

        private static LogDispatcher log = LogDispatcher.Instance;

        private static LicenseType licenseType = LicenseType.NONE;

        private static LicenseProfile licenseProfile = null;

        private static ConnectionStatus connectionStatus = ConnectionStatus.DISCONNECTED;

        /// <summary>
        /// Lock object used only by disconnect.
        /// </summary>
        private static object locker = new object();

        //Constant to be used for retrieving license from PridaLor Fusion Client
        private const string LicenseName = "HiPathPridalor";

        //Wait max 250 * 200 ms = 50s in all
        private const int waitForODCConnectionRetries = 250;
        private const int waitForODCConnectionSleeptime = 200;
    }
}
