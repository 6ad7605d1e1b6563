/*
 * Polls on a timer every five minutes, starting as soon as an instance is constructed. When the
 * OffLineModeDetection registry value under HKEY_LOCAL_MACHINE reads "true", each tick fetches the
 * lifecycle manager singleton and, if automatic startup is configured, starts its lifecycle
 * observer. Otherwise each tick only logs a timestamp. The flag is read in activate, and the
 * elapsed handler uses a lock-guarded busy flag to stop ticks from overlapping.
 * stopOffLineStatusTimer disables and drops the timer, so a later activate call creates a fresh
 * one.
 */
using System;
using System.Linq;
using System.Timers;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    using global::PridaLor.Logger;
    using Siemens.PridaLor.Fusion.Office2010.Outlook;
    using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
    using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
    using System.Collections.Concurrent;
    using System.Runtime.InteropServices;

    public class OfflineDetect
    {
        private static LogDispatcher log = LogDispatcher.Instance;
        private Timer offlineModeStatusTimer = null;
        /// <summary>
        /// Timer intervals are in milliseconds, so 5 * 60000 gives 300000 ms, which is five
        /// minutes.
        /// </summary>
        private int OFFLINE_MODE_TIMER_INTERVAL = 5 * 60000; /*5 minutes*/
        private object offlineModeStatusTimerLock = new object();
        /// <summary>
        /// Set under offlineModeStatusTimerLock when a tick begins and cleared when it ends, so at
        /// most one check runs at a time.
        /// </summary>
        private bool offlineModeStatusTimerBusy = false;
        private static readonly string REGKEY_OFFLINEMODEPATH = "SOFTWARE\\Siemens\\PridaLor\\Fusion";
        private static readonly string REGVAL_OFFLINEMODE = "OffLineModeDetection";
        /// <summary>
        /// Set by each activate call and consulted on every tick to choose between observer
        /// restarting and plain monitoring.
        /// </summary>
        private bool offLineDetection  = false;
        private PridaLorLifecycleManager lifecycleManager = null;


        /// <summary>
        /// This is a class to handle monitoring the addin
        /// </summary>
        ///
        public OfflineDetect()
        {
            activate();
        }

        /// <summary>
        /// Check the registry and start the polling timer
        /// </summary>
        public void activate()
        {
            log.info("Chceck if we should Activate offLine mode detection");

            //Read Registry
            offLineDetection = readRegistryBoolean(REGKEY_OFFLINEMODEPATH, REGVAL_OFFLINEMODE);

            if (offLineDetection)
            {
                log.debug("Start timer for polling the Out-Of-Office state");
            }
            else
            {
                log.debug("Do not start timer for polling the Out-Of-Office state. Let's just monitoring the add-in state");
            }
            // The timer starts whatever the flag says, because ticks still log the monitoring
            // status when detection is off.
            starOffLineModeTimer();

        }

        /// <summary>
        /// Starts the polling timer if it is not running yet
        /// </summary>
        private void starOffLineModeTimer()
        {
            // Calling activate again rereads the flag but keeps the existing timer, so no second
            // timer or handler is attached.
            if (offlineModeStatusTimer == null)
            {
                offlineModeStatusTimer = new Timer(OFFLINE_MODE_TIMER_INTERVAL);
                offlineModeStatusTimer.Elapsed += new ElapsedEventHandler(offLineModeStatusTimer_Elapsed);
                // AutoReset true makes Elapsed fire repeatedly rather than once.
                offlineModeStatusTimer.AutoReset = true;
                offlineModeStatusTimer.Enabled = true;
            }
        }

        /// <summary>
        /// You can call this to end the timer,
        /// </summary>
        public void stopOffLineStatusTimer()
        {
            if (offlineModeStatusTimer != null)
            {
                offlineModeStatusTimer.Enabled = false;
                // Removing a newly built handler works because delegates compare equal by target
                // and method.
                offlineModeStatusTimer.Elapsed -= new ElapsedEventHandler(offLineModeStatusTimer_Elapsed);
                offlineModeStatusTimer = null;
            }
        }

        /// <summary>
        /// This method will be called when the timer events
        /// </summary>
        /// This runns every time we poll
        private void offLineModeStatusTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            log.info("offLineModeStatusTimer_Elapsed");

            // Elapsed runs on thread-pool threads, so a slow check could overlap the next tick.
            // Testing and setting the flag inside the lock makes this atomic, and a tick that
            // finds it set returns without running the check. Skipped ticks are not replayed.
            lock (offlineModeStatusTimerLock)
            {
                if (offlineModeStatusTimerBusy)
                {
                    return;
                }
                else
                {
                    offlineModeStatusTimerBusy = true;
                }
            }

            try
            {
                checkOffLineModeCondition();
            }
            catch (Exception ee)
            {
                log.error("Error during trigger condition of checking offline mode {0}", ee);
            }

            // Reached after the catch as well, so a failing check does not leave the flag set and
            // block all later ticks.
            offlineModeStatusTimerBusy = false;
        }

        /// <summary>
        /// Restarts the lifecycle observer when offline detection is enabled, otherwise logs the monitoring state
        /// </summary>
        private void checkOffLineModeCondition()
        {
            if (offLineDetection)
            {
                int onlineValue = 1;
                // The manager is fetched lazily and cached. If getInstance returns null, the fetch
                // is retried on the next tick.
                if (lifecycleManager == null)
                {
                    log.debug("No lifecycleManager");
                    lifecycleManager = PridaLorLifecycleManager.getInstance();
                }

                if (onlineValue != 0 && lifecycleManager != null)
                {
                    // The configuration is reread on every tick, so a change to automatic startup
                    // takes effect at the next poll.
                    Boolean autoStartUp = ConfigurationManager.readConfiguration().isAutomaticStartup();
                    log.debug("Trying to restart the observer, the configuration is " + autoStartUp.ToString());
                    if (autoStartUp)
                    {
                        log.debug("Restarting the observer, because connection with the server was detected");
                        lifecycleManager.startLifecycleObserver();
                        return;
                    }
                }
                else if (lifecycleManager != null)
                {
                    log.debug("Stopping the observer, because no connection with the server was detected");
                    lifecycleManager.stopLifecycleObserver();
                    return;
                }
            }
            else
            {
                try
                {
                    //Used for add-in monitoring - doesn't need lifecycleManager
                    DateTime dd = DateTime.Now;
                    // "HH" is the 24-hour clock, so a tick at 2:05:09 pm on the 14th logs
                    // "14:05:09 day: 14".
                    log.debug("Add-in monitoring status: " + dd.ToString("HH:mm:ss") + " day: " + dd.Day.ToString());
                }
                catch (Exception e)
                {
                    log.error("Error during monitoring condition {0}", e);
                }
            }
        }

        /// <summary>
        /// Read a boolean value from the registry
        /// </summary>
        /// <param name="subKey">registry key to open</param>
        /// <param name="keyName">registry key value name</param>
        public static bool readRegistryBoolean(string subKey, string keyName)
        {
            // Stays false when the key or value is missing, the value is anything other than
            // "true", or reading throws.
            bool result = false;

            try
            {
                Microsoft.Win32.RegistryKey keyOpen = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey);
                if (keyOpen == null)
                {
                    return result;
                }

                var valData = keyOpen.GetValue(keyName);
                // Lowercasing makes the match case-insensitive, so "True" and "TRUE" both count. A
                // DWORD value of 1 converts to "1" and yields false.
                if (valData != null && Convert.ToString(valData).ToLower() == "true")
                {
                    result = true;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
    }
}
