using Microsoft.Win32;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.NorsaRio.Sdk.Osc.Lifecycle;
using System;
using System.Timers;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    /// <summary>
    /// Polls every five minutes; with the registry switch on it starts or stops the lifecycle
    /// observer depending on the mail server connection, otherwise it only logs the state.
    /// </summary>
    public class OfflineDetect
    {
        // at least every 5 min add-in need to offer a valid service
        // to avoid situation, which end up into packagesize issues later on, don't fall below 5 min
        // the shorter this is, the more cyclic CPU workload is in the propgram
        private int OFFLINE_MODE_TIMER_INTERVAL = 5 * 60 * 1000;

        // in terms of monitoring the state of the add-in
        private Timer offlineModeStatusTimer;
        private bool offlineModeStatusTimerBusy;
        private readonly object offlineModeStatusTimerLock = new object();
        private bool offLineDetection; // read from registry HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Siemens\PridaLor\Fusion includes "OffLineModeDetection" TRUE-REGVAL_OFFLINEMODEPATH

        protected static LogDispatcher log = LogDispatcher.Instance;
        private PridaLorLifecycleManager lifecycleManager; // we need access to the lifecyrmanager to trigger restart of the observer

        private static readonly string REGKEY_OFFLINEMODEPATH = "SOFTWARE\\Siemens\\PridaLor\\Fusion";
        private static readonly string REGVAL_OFFLINEMODE = "OffLineModeDetection";

        public OfflineDetect()
        {
            activate();
        }

        public void activate()
        {
            log.info("Chceck if we should Activate offLine mode detection");
            // configuration reader - is there a reg entry yes or no
            offLineDetection = readRegistryBoolean(REGKEY_OFFLINEMODEPATH, REGVAL_OFFLINEMODE);
            if (offLineDetection)
                log.debug("Start timer for polling the Out-Of-Office state");
            else
                log.debug("Do not start timer for polling the Out-Of-Office state. Let's just monitoring the add-in state");
            // The timer runs in both modes; the flag only changes what each tick does.
            startOffLineModeTimer();

        }

        private void startOffLineModeTimer()
        {
            // Repeated activate calls keep the existing timer instead of adding a second one.
            if (offlineModeStatusTimer == null)
            {
                // start timer that will check the exchange connnectivity cyclic
                offlineModeStatusTimer = new Timer(OFFLINE_MODE_TIMER_INTERVAL);
                offlineModeStatusTimer.Elapsed += offLineModeStatusTimer_Elapsed;
                offlineModeStatusTimer.AutoReset = true;
                offlineModeStatusTimer.Enabled = true;
            }
        }

        public void stopOffLineStatusTimer()
        {

            if (offlineModeStatusTimer != null)
            {
                offlineModeStatusTimer.Enabled = false;
                // Detaches the handler before dropping the reference; a tick already running still
                // completes.
                offlineModeStatusTimer.Elapsed -= new System.Timers.ElapsedEventHandler(offLineModeStatusTimer_Elapsed);
                offlineModeStatusTimer = null;
            }
        }

        private void offLineModeStatusTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            log.info("offLineModeStatusTimer_Elapsed");
            // Timer ticks run on pool threads and can overlap when a check takes longer than the
            // interval; the busy flag makes the overlapping tick return at once.
            lock (offlineModeStatusTimerLock)
            {
                if (offlineModeStatusTimerBusy)
                {
                    // skip this round, we are busy already
                    return;
                }
                offlineModeStatusTimerBusy = true;
            }
            try
            {
                checkOffLineModeCondition();
            }
            catch (Exception ex)
            {
                log.error("Error during trigger condition of checking offline mode  {0}", new[] { ex});
            }
            // Cleared outside the lock; the catch above ensures it is always reached.
            offlineModeStatusTimerBusy = false;
        }

        //
        //  The task - check offline condition and restart observer if in online mode
        //
        private void checkOffLineModeCondition()
        {
            if (offLineDetection == true)
            {
                Boolean connectedMode = ExchangeServerEx.isConnectedEx();
                log.debug("Connection mode is " + connectedMode);

                // just to be sure we have a valid referenc
                if (lifecycleManager == null)
                {
                    log.debug("No lifecycleManager");
                    // The manager is fetched lazily on first use and kept for later ticks.
                    lifecycleManager = PridaLorLifecycleManager.getInstance();
                }

                // Connected and automatic startup enabled restarts the observer; disconnected
                // always stops it, whatever the startup setting.
                if (connectedMode && lifecycleManager != null)
                {

                    Boolean Config = ConfigurationManager.readConfiguration().isAutomaticStartup();
                    log.debug("Trying to restart the observer, the configuration is " + Config);
                    if (Config)
                    {
                        log.debug("Restarting the observer, because connection with the server was detected");
                        lifecycleManager.startLifecycleObserver();
                    }
                }
                else if (lifecycleManager != null)
                {
                    log.debug("Stopping the observer, because no connection with the server was detected");
                    lifecycleManager.stopLifecycleObserver();
                }
            }
            else
            {
                // without offline detection, only the add-in state and the exchange connection are logged
                Boolean connectedMode = false;

                try
                {
                    DateTime currTime = DateTime.Now;
                    log.debug("Add-in monitoring status: " + currTime.ToString("HH:mm:ss") + " day: " + currTime.Day);

                    connectedMode = ExchangeServerEx.isConnectedEx();
                    log.debug("Exchange connection mode is " + connectedMode);
                }
                catch (Exception ex)
                {
                    log.error("Error during monitoring condition  {0}", new[] { ex });
                }

            }
        }

        //
        //  Reading registry keys
        //
        public static Boolean readRegistryBoolean(String subKey, String keyName)
        {
            // output value
            Boolean result = false;
            try
            {
                // Falls back to the Wow6432Node view when the plain path is missing.
                RegistryKey regKeyReader = OpenRegKeyEx(Registry.LocalMachine, subKey);
                if (regKeyReader == null)
                {
                    return result;
                }

                Object subKeyValue = regKeyReader.GetValue(keyName);

                // When the value isn't present, null will be returned
                if (subKeyValue != null)
                {
                    if (Convert.ToString(subKeyValue).ToLower() == "true")
                        result = true;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
        private static RegistryKey OpenRegKeyEx(RegistryKey rk, String subKey)
        {
            try
            {
                // look it up in the normal place
                RegistryKey ret = rk.OpenSubKey(subKey);
                if (ret != null)
                {
                    return ret;
                }

                // check for 32 bit exe on 64 bit machine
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
            // finally if value is not available
            return null;
        }
    }
}
