using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PridaLor.Logger;
 
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles
{
    /*-----------------------------------------------------------------------
     * Type: ProfileManager
     *
     * Description: Default implementation for the Profile management, provides operations to read and manage a single profile configuration
     -----------------------------------------------------------------------*/
    public static class ProfileManager
    {
        #region Members
        // log related
        private static readonly LogDispatcher log;

        // thread safe configuration management delegate
        private static ConfigurationManagerDelegate theDelegate;

        // declare a variable that can hold all the listeners
        private static List<ConfigurationChangedListener> listeners;

        // declare a lock used to control access to the listeners
        private static object listenersLock;

        // declare the config file to read/write from/to
        private static readonly string configFile;

        //declare the configuration serializer
        private static XmlSerializer configurationSerializer;
        #endregion

        #region Constructors
        /*-----------------------------------------------------------------------
        * Method: Constructor
        *
        * Description: standard type constructor creates the according log instance and also initializes an empty list holding the listeners
        -----------------------------------------------------------------------*/
        static ProfileManager()
        {
            // The log instance is taken first so the initializer can log before the delegate and
            // serializer exist.
            log = LogDispatcher.Instance;
            theDelegate = null;
            listeners = null;
            listenersLock = null;
            configFile = "PridaLor4Outlook.Profiles.xml";
            configurationSerializer = null;
            log.info("Enter static initializer of the ProfileManager.");
            // The list and its lock are created here, before any caller can reach addListener, so
            // neither is ever null afterwards.
            listeners = new List<ConfigurationChangedListener>();
            listenersLock = new object();
            // setup and config the delegate for configuration data read/write
            configurationSerializer = new XmlSerializer(typeof(PresenceAutomation));
            // One serializer and one delegate are shared by every read and write; the delegate
            // object itself serves as the file lock.
            theDelegate = new ConfigurationManagerDelegate(configurationSerializer);
        }
        #endregion Constructors

        #region Methods and functions
        /*-----------------------------------------------------------------------
         * Method: readConfiguration
         *
         * Description: loads the profiles configuration file and returns the configuration
         *              uses thread locking to ensure a thread safe operation
         -----------------------------------------------------------------------*/
        public static PresenceAutomation readConfiguration()
        {
            PresenceAutomation result = null;
            //perform read attempt
            log.info("ProfileManager:readConfiguration.");
            // Reads and writes lock the same delegate, so a read never sees a half-written
            // profiles file from another thread.
            lock (theDelegate)
            {
                // The cast yields null when the file content is not a PresenceAutomation; callers
                // must handle a null result.
                result = theDelegate.readConfigurationFromFile(configFile) as PresenceAutomation;
            }
            return result;
        }

        /*-----------------------------------------------------------------------
         * Method: writeConfiguration
         *
         * Description: Stores a given profile configuration into the file that holds the current configuration.
         *              After the new configuration is written all registered listeners get an according notification.
         *              Uses thread locking to ensure a thread safe operation
         -----------------------------------------------------------------------*/
        public static bool writeConfiguration(PresenceAutomation profile2Store)
        {
            bool result = false;
            //perform write attempt
            log.info("ProfileManager:writeConfiguration.");
            // The file lock is released before listeners are notified, so a listener that calls
            // readConfiguration does not wait on this write.
            lock (theDelegate)
            {
                result = theDelegate.writeConfiguration2File(configFile, profile2Store);
            }
            //if successful notify all registered listeners about changes on the configuration data
            if (result)
            {
                log.info("New profile configuration stored, notify all listener...");
                // Listeners are told only after a successful write; a failed write leaves them
                // uninformed and returns false.
                notifyListeners();
            }
            return result;
        }

        /*-----------------------------------------------------------------------
         * Method: addListener
         *
         * Description: tries to add a given listener to the list of listeners (for notifications if configuration changes occure)
         -----------------------------------------------------------------------*/
        public static bool addListener(ConfigurationChangedListener listener2Inform)
        {
            bool result = false;
            // A null listener is refused with false. The same listener can be added twice and
            // would then be notified twice.
            if (listener2Inform != null)
            {
                // need to take the lock while modifying the listeners...
                log.debug("Try enter listener lock to add a listener...");
                lock (listenersLock)
                {
                    log.debug("Listener lock to add a listener entered.");
                    listeners.Add(listener2Inform);
                }
                result = true;
            }
            return result;
        }

        /*-----------------------------------------------------------------------
         * Method: removeListener
         *
         * Description: tries to remove a given listener to the list of listeners (for notifications if configuration changes occure)
         -----------------------------------------------------------------------*/
        public static bool removeListener(ConfigurationChangedListener listener2Remove)
        {
            bool result = false;
            if (listener2Remove != null)
            {
                //take the lock while modifying the listeners...
                log.debug("Try enter listener lock to remove a listener...");
                lock (listenersLock)
                {
                    log.debug("Listener lock to remove a listener entered.");
                    // Only the first matching entry is removed; false when the listener was null
                    // or not registered.
                    result = listeners.Remove(listener2Remove);
                }
            }
            return result;
        }

        /*-----------------------------------------------------------------------
         * Method: notifyListeners
         *
         * Description: informs all registered listeners about changes on the configu data
         -----------------------------------------------------------------------*/
        private static void notifyListeners()
        {
            // need to take the lock while iterating...
            log.debug("Try enter listener lock for notification...");
            // The listener lock is held for the whole loop, so a listener that adds or removes
            // listeners from another thread blocks until notification ends.
            lock (listenersLock)
            {
                log.debug("Listener lock for notification entered.");
                log.info("Inform listeners about changes on the configuration data.");
                foreach (ConfigurationChangedListener listener in listeners.ToArray())
                {
                    // Each call is guarded on its own, so one failing listener neither stops the
                    // rest nor reaches the writer.
                    try
                    {
                        listener.onConfigurationChanged();
                    }
                    catch (Exception ex)
                    {
                        log.error(
                          "Caught an unexpected exception while informing a ConfigurationChangedListener instance, details:  {0}",
                          ex);
                    }
                }
            }
        }
        #endregion
    }
}
