using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles
{
    /// <summary>
    /// The ProfileManager class stands for the the access interface from the presentity to the 
    /// profile configuration settings for the automation of setting the user presence status.
    /// <para>
    /// </summary>
    public static class ProfileManager
    {
        /// <summary>
        /// Static fields initialise in textual order, so the logger exists before the static
        /// constructor below writes to it.
        /// </summary>
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// The private member variable theDelegate stands for the embedded 
        /// ConfigurationManagerDelegate instance.
        /// </summary>
        private static ConfigurationManagerDelegate theDelegate = null;

        /// <summary>
        /// The private member variable listeners stands for all registered listeners to be 
        /// notified if the profile configuration dataset changes. This happens normally if 
        /// the current datasource has changed and with it all filtering is reset.
        /// </summary>
        private static List<ConfigurationChangedListener> listeners = null;

        /// <summary>
        /// The private member variable listenersLock stands for the syncronization construct 
        /// for thread safe access of the registered listeners list. The access is only restricted 
        /// to the add and remove, the service call is thread safe by design and will goes directly 
        /// before all actions through the lock. The call goes through a local immutable read copy.
        /// </summary>
        private static object listenersLock = null;

        /// <summary>
        /// The private readonly member configFile stands for the file path and name of the profile 
        /// configuration file.
        /// The file is stored directly within the configuration folder of the PridaLor for Outlook 
        /// runtime directory.
        /// </summary>
        private static readonly string configFile = @"PridaLor4Outlook.Profiles.xml";

        /// <summary>
        /// The static member configurationSerializer
        /// </summary>
        private static XmlSerializer configurationSerializer = null;

        /// <summary>
        /// The ProfileManager static initializer constructs the profile configuration 
        /// data delegate and assigns the config file and the serializer.
        /// </summary>
        static ProfileManager ()
        {
            // Builds the listener list and its lock before the delegate, so add, remove and notify
            // never see null even if delegate setup fails.
            log.info("Enter static initializer of the ProfileManager.");

            // constructs the listeners list
            listeners = new List<ConfigurationChangedListener>();
            // constructs the lock
            listenersLock = new object();

            // One serializer for the PresenceAutomation root, reused for every read and write
            // instead of being rebuilt per call.
            configurationSerializer = new System.Xml.Serialization.XmlSerializer(
                typeof(PresenceAutomation)
            );

            // constructs the delegate and passes it the parameters
            theDelegate = new ConfigurationManagerDelegate(configurationSerializer);
        }

        /// <summary>
        /// The public readConfigurationData method endpoint reads the configuration of the
        /// profiles from the configured xml data file and return the root settings object
        /// PresenceAutomation as top level entry.
        /// <para>
        /// If the readConfiguration for any reason is not able to read valid configuration
        /// data a undefined instance is loaded as data, so that the caller has to deal with 
        /// empty data.
        /// </summary>
        /// <returns>A <see cref="PresenceAutomation"/> instance</returns>
        public static PresenceAutomation readConfiguration ()
        {
            // Stays null when the delegate yields nothing or an object that is not a
            // PresenceAutomation, because the "as" cast turns it into null.
            PresenceAutomation readedPresenceAutomation = null;

            log.info("ProfileManager:readConfiguration.");

            // Exclusive access as shared resource for all managers = XMLPersistenceManager instances
            lock (theDelegate)
            {
                // The lock on the delegate serialises file access from readConfiguration and
                // writeConfiguration, so a read never overlaps a write of the same file.
                readedPresenceAutomation = theDelegate.readConfigurationFromFile(
                    configFile
                ) as PresenceAutomation;
            }

            // Is always Empty if not successful
            return readedPresenceAutomation;
        }

        /// <summary>
        /// The public writeConfiguration method endpoint saves all the configuration settings 
        /// within two transactions based on single store commit (must be performed from caller)
        /// file by taking the profilePath and calling the appropriated serializer type.
        /// </summary>
        /// <param name="profile2Store"><see cref="PresenceAutomation"/> stands for the settings to record</param>
        /// <returns>True, if the file could be written, otherwise false</returns>
        public static bool writeConfiguration (
            PresenceAutomation profile2Store
            ) {
            bool result = false;

            log.info("ProfileManager:writeConfiguration.");

            // Exclusive access as shared resource for all managers = XMLPersistenceManager instances
            lock (theDelegate)
            {
                // Only the file write runs under the delegate lock; listeners are notified after
                // it is released.
                result = theDelegate.writeConfiguration2File(
                    configFile,
                    profile2Store
                );
            }
            // Listeners are told only after a successful write; on failure nothing is notified and
            // false is returned.
            if (result)
            {
                log.info("New profile configuration stored, notify all listener...");
                notifyListeners();
            }
            return result;
        }

        /// <summary>
        /// The public addListener interface stands for the registration of the external 
        /// managing objects which are to notify if the profile configuration dataset 
        /// changes. This happens normally if the current datasource has changed and with 
        /// it all filtering data is reset.
        /// </summary>
        /// <param name="listener2Inform"><see cref="ConfigurationChangedListener"/> stands for the caller instance</param>
        /// <returns>True, if the instance was added, otherwise false</returns>
        public static bool addListener (
            ConfigurationChangedListener listener2Inform
            ) {
            bool result = false;

            // A null listener is rejected with false. The same instance can be added twice and is
            // then notified twice per change.
            if (listener2Inform != null)
            {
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

        /// <summary>
        /// The public removeListener interface stands for the deregistration of the external 
        /// managing objects which are to notified if the profile configuration dataset 
        /// changes. This happens normally if the current datasource has changed and with 
        /// it all filtering data is reset.
        /// </summary>
        /// <param name="listener2Remove"><see cref="ConfigurationChangedListener"/> stands for the caller instance</param>
        /// <returns>True, if the instance was removed, otherwise false</returns>
        public static bool removeListener (
            ConfigurationChangedListener listener2Remove
            ) {
            bool result = false;

            if (listener2Remove != null)
            {
                log.debug("Try enter listener lock to remove a listener...");
                lock (listenersLock)
                {
                    log.debug("Listener lock to remove a listener entered.");
                    // Removes only the first matching entry, so a listener added twice needs two
                    // calls; returns false if it was not registered.
                    result = listeners.Remove(listener2Remove);
                }
            }
            return result;
        }

        /// <summary>
        /// The internal member method notifyListeners stands for the notification of the 
        /// external managing objects which are to notified if the profile configuration 
        /// dataset changes. This happens normally if the current datasource has changed and 
        /// with it all filtering data is reset.
        /// <para>
        /// The notification for a specific listener instance is surrounded by an exception 
        /// handling so that in case of a listener failure the remaining notification process 
        /// is not affected.
        /// </summary>
        private static void notifyListeners ()
        {
            log.debug("Try enter listener lock for notification...");
            // The lock is held for all callbacks. A listener that adds or removes listeners from
            // inside onConfigurationChanged changes the list during the foreach, and the resulting
            // exception is raised outside the per-listener catch.
            lock (listenersLock)
            {
                log.debug("Listener lock for notification entered.");

                log.info("Inform listeners about changes on the configuration data.");
                foreach (ConfigurationChangedListener listener in listeners)
                {
                    // Each call is wrapped on its own, so one failing listener does not stop the
                    // rest from being notified.
                    try
                    {
                        listener.onConfigurationChanged();
                    }
                    catch (Exception eThr)
                    {
                        log.error(
                            "Caught an unexpected exception while informing " +
                            "a ConfigurationChangedListener instance, details: {0}",
                            eThr
                        );
                    }
                }
            }
        }
    }
}
