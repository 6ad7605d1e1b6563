/*
 * Loads the add-in configuration from an XML file the first time the class is used, keeps it as
 * one shared IConfiguration, and lets callers replace it and be told of the change. The static
 * constructor builds a ConfigurationManagerDelegate around a single XmlSerializer for
 * ConfigurationData and reads the file. If the read succeeds, the raw data is kept and wrapped in
 * a DefaultConfigurationImpl, which becomes the active configuration. readConfiguration returns
 * that active object and tries the file again while there is none. writeConfiguration serializes a
 * new ConfigurationData to the same file. Only after that write succeeds does it swap in the
 * caller's object and call the registered ConfigurationChangedListener instances under a lock.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Siemens.PridaLor.Fusion.Office2010.Outlook;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{
    /// <summary>
    /// All state is static and shared by the whole process. Every caller of readConfiguration
    /// receives the same object.
    /// </summary>
    public static class ConfigurationManager
    {
        private static LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Does all file I/O. It is created once in the static constructor and reused for every
        /// read and write.
        /// </summary>
        private static ConfigurationManagerDelegate theDelegate = null;
        /// <summary>
        /// Registered change listeners in registration order. addListener does not check for
        /// duplicates, so the same listener can appear more than once, and each copy is called.
        /// </summary>
        private static List<ConfigurationChangedListener> listeners = null;
        /// <summary>
        /// Guards every access to listeners. It is held for the whole notification loop, so
        /// addListener and removeListener on other threads wait until all callbacks have returned.
        /// </summary>
        private static Object listenersLock = null;

        /// <summary>
        /// Bare file name only; the delegate places it under the user's roaming application data
        /// folder.
        /// </summary>
        public static readonly string CONFIG_FILE = "PridaLor4Lync.Configurationex.xml";
        /// <summary>
        /// The same serializer is used for reading and writing, so the file is read back with the
        /// type mapping it was written with.
        /// </summary>
        private static XmlSerializer configurationSerializer = null;
        /// <summary>
        /// Last object deserialized from the file, or null when the file was missing or unreadable.
        /// writeConfiguration does not update it.
        /// </summary>
        private static ConfigurationData configuration = null;
        /// <summary>
        /// The object readConfiguration hands out. It is null until a file has been read
        /// successfully, and writeConfiguration replaces it.
        /// </summary>
        private static DefaultConfigurationImpl activeConfiguration = null;

        /// <summary>
        /// Runs once, before the first use of any member. The listener list, lock, serializer and
        /// delegate must exist before the read. A failed read does not throw, because the delegate
        /// catches and logs its own errors; it leaves both configuration fields null.
        /// </summary>
        static ConfigurationManager()
        {
            log.info("Enter static initializer of the ConfigurationManager.");

            ConfigurationManager.listeners = new List<ConfigurationChangedListener>();
            ConfigurationManager.listenersLock = new Object();
            ConfigurationManager.configurationSerializer = new XmlSerializer(typeof(ConfigurationData));
            ConfigurationManager.theDelegate = new ConfigurationManagerDelegate(ConfigurationManager.configurationSerializer);
            // The as cast gives null both when reading failed and when the file holds some other
            // type.
            ConfigurationManager.configuration = (ConfigurationManager.theDelegate.readConfigurationFromFile(CONFIG_FILE) as ConfigurationData);

            if (ConfigurationManager.configuration != null)
            {
                log.debug("Try to create the configuration");
                // The arguments must follow the DefaultConfigurationImpl constructor's parameter
                // order, and that constructor replaces null elements with disabled placeholders.
                // The same argument list is repeated in readConfiguration, so any change has to be
                // made in both places.
                ConfigurationManager.activeConfiguration = new DefaultConfigurationImpl(ConfigurationManager.configuration.Version,
                    ConfigurationManager.configuration.CallMenu,
                    ConfigurationManager.configuration.AdHocConfMenu,
                    ConfigurationManager.configuration.SchedConfMenu,
                    ConfigurationManager.configuration.TitleMainWindow,
                    ConfigurationManager.configuration.MainWindowIcon,
                    ConfigurationManager.configuration.WindowStyle,
                    ConfigurationManager.configuration.DisplayPage1,
                    ConfigurationManager.configuration.DisplayPage2,
                    ConfigurationManager.configuration.DisplayPage3,
                    ConfigurationManager.configuration.CallControl,
                    ConfigurationManager.configuration.CallJournal,
                    ConfigurationManager.configuration.VoicemailSupport,
                    ConfigurationManager.configuration.PickupSupport,
                    ConfigurationManager.configuration.TMWSupport,
                    ConfigurationManager.configuration.AdHocConference,
                    ConfigurationManager.configuration.ScheduleConference,
                    ConfigurationManager.configuration.ConferenceList,
                    ConfigurationManager.configuration.AudioSchema,
                    ConfigurationManager.configuration.VideoSchema,
                    ConfigurationManager.configuration.RingTonesSchema,
                    ConfigurationManager.configuration.TeamSchema,
                    ConfigurationManager.configuration.VersionInfo,
                    ConfigurationManager.configuration.NotificationInfo,
                    ConfigurationManager.configuration.NotificationInfoConn,
                    ConfigurationManager.configuration.NotificationInfoDisconn,
                    ConfigurationManager.configuration.NotificationInfoWarning,
                    ConfigurationManager.configuration.NotificationInfoError,
                    ConfigurationManager.configuration.NotificationInfoNoLicense,
                    ConfigurationManager.configuration.SoftwareUpdate,
                    ConfigurationManager.configuration.OdcAutomaticStartup,
                    ConfigurationManager.configuration.DisplayButtonText,
                    ConfigurationManager.configuration.IndicatorRotation,
                    ConfigurationManager.configuration.DisplayDevicesandOptions,
                    ConfigurationManager.configuration.SelectPreferredDevice,
                    ConfigurationManager.configuration.AddEditDevices,
                    ConfigurationManager.configuration.NamedDevices,
                    ConfigurationManager.configuration.AutoDeviceSeletion,
                    ConfigurationManager.configuration.SelectRules,
                    ConfigurationManager.configuration.AddEditRules,
                    ConfigurationManager.configuration.DisableRules,
                    ConfigurationManager.configuration.CallJournalNotify,
                    ConfigurationManager.configuration.VoicemailNotify);
            }
        }

        /// <summary>
        /// Returns the active configuration, creating it lazily when the static constructor could
        /// not. While the file stays unreadable it returns null, and each such call tries the file
        /// again, so callers must handle null.
        /// </summary>
        public static IConfiguration readConfiguration()
        {
            if (ConfigurationManager.activeConfiguration == null)
            {
                if (ConfigurationManager.configuration == null)
                {
                    // Reads the file only when no raw data is held yet, so a file that appears
                    // after start-up is picked up on a later call.
                    ConfigurationManager.configuration = (ConfigurationManager.theDelegate.readConfigurationFromFile(CONFIG_FILE) as ConfigurationData);
                }

                if (ConfigurationManager.configuration != null)
                {
                    log.debug("Try to create the configuration");
                    ConfigurationManager.activeConfiguration = new DefaultConfigurationImpl(ConfigurationManager.configuration.Version,
                        ConfigurationManager.configuration.CallMenu,
                        ConfigurationManager.configuration.AdHocConfMenu,
                        ConfigurationManager.configuration.SchedConfMenu,
                        ConfigurationManager.configuration.TitleMainWindow,
                        ConfigurationManager.configuration.MainWindowIcon,
                        ConfigurationManager.configuration.WindowStyle,
                        ConfigurationManager.configuration.DisplayPage1,
                        ConfigurationManager.configuration.DisplayPage2,
                        ConfigurationManager.configuration.DisplayPage3,
                        ConfigurationManager.configuration.CallControl,
                        ConfigurationManager.configuration.CallJournal,
                        ConfigurationManager.configuration.VoicemailSupport,
                        ConfigurationManager.configuration.PickupSupport,
                        ConfigurationManager.configuration.TMWSupport,
                        ConfigurationManager.configuration.AdHocConference,
                        ConfigurationManager.configuration.ScheduleConference,
                        ConfigurationManager.configuration.ConferenceList,
                        ConfigurationManager.configuration.AudioSchema,
                        ConfigurationManager.configuration.VideoSchema,
                        ConfigurationManager.configuration.RingTonesSchema,
                        ConfigurationManager.configuration.TeamSchema,
                        ConfigurationManager.configuration.VersionInfo,
                        ConfigurationManager.configuration.NotificationInfo,
                        ConfigurationManager.configuration.NotificationInfoConn,
                        ConfigurationManager.configuration.NotificationInfoDisconn,
                        ConfigurationManager.configuration.NotificationInfoWarning,
                        ConfigurationManager.configuration.NotificationInfoError,
                        ConfigurationManager.configuration.NotificationInfoNoLicense,
                        ConfigurationManager.configuration.SoftwareUpdate,
                        ConfigurationManager.configuration.OdcAutomaticStartup,
                        ConfigurationManager.configuration.DisplayButtonText,
                        ConfigurationManager.configuration.IndicatorRotation,
                        ConfigurationManager.configuration.DisplayDevicesandOptions,
                        ConfigurationManager.configuration.SelectPreferredDevice,
                        ConfigurationManager.configuration.AddEditDevices,
                        ConfigurationManager.configuration.NamedDevices,
                        ConfigurationManager.configuration.AutoDeviceSeletion,
                        ConfigurationManager.configuration.SelectRules,
                        ConfigurationManager.configuration.AddEditRules,
                        ConfigurationManager.configuration.DisableRules,
                        ConfigurationManager.configuration.CallJournalNotify,
                        ConfigurationManager.configuration.VoicemailNotify);
                }
            }
            // Every caller gets the same instance, so a change made through its setters is visible
            // to all holders even before writeConfiguration runs.
            return ConfigurationManager.activeConfiguration;
        }

        /// <summary>
        /// Saves a configuration and makes it the active one. Only isAutomaticStartup,
        /// shouldDisplayButtonText and shouldIndicatorRotate are taken from the argument; every
        /// other entry is written as a fixed default. It returns true only when the file was
        /// written and the argument is a DefaultConfigurationImpl. For any other IConfiguration the
        /// file is still overwritten, but the active object and the listeners are left alone and
        /// false is returned.
        /// </summary>
        public static bool writeConfiguration(IConfiguration modifiedConfiguration)
        {
            bool success = false;
            if (modifiedConfiguration != null)
            {
                ConfigurationData newConfiguration = new ConfigurationData();
                // One default element of each type is built and then assigned to several entries,
                // so one object sits under several properties. XmlSerializer still writes a
                // separate element for each property.
                Menu defaultMenu = new Menu(); SetDefault(ref defaultMenu);
                Button defaultButton = new Button(); SetDefault(ref defaultButton);
                TabButton defaultTabButton = new TabButton(); SetDefault(ref defaultTabButton);
                ComboboxEntry defaultCombobox = new ComboboxEntry(); SetDefault(ref defaultCombobox);
                TextNotify defaultTextNotify = new TextNotify(); SetDefault(ref defaultTextNotify);

                newConfiguration.CallMenu      = defaultMenu;
                newConfiguration.AdHocConfMenu = defaultMenu;
                newConfiguration.SchedConfMenu = defaultMenu;
                // Title and icon are written as null. WindowStyle gets "0", the same value
                // DefaultConfigurationImpl substitutes for a missing style.
                newConfiguration.TitleMainWindow = null;
                newConfiguration.MainWindowIcon = null;
                newConfiguration.WindowStyle = "0";

                newConfiguration.DisplayPage1    = defaultTabButton;
                newConfiguration.DisplayPage2    = defaultTabButton;
                newConfiguration.DisplayPage3    = defaultTabButton;
                newConfiguration.CallJournal     = defaultButton;
                newConfiguration.VoicemailSupport = defaultButton;
                newConfiguration.PickupSupport   = defaultButton;
                newConfiguration.TMWSupport      = defaultButton;
                newConfiguration.AdHocConference = defaultButton;
                newConfiguration.ScheduleConference = defaultButton;
                newConfiguration.ConferenceList = defaultButton;
                newConfiguration.AudioSchema = defaultButton;
                newConfiguration.VideoSchema = defaultButton;
                newConfiguration.RingTonesSchema = defaultButton;
                newConfiguration.TeamSchema = defaultButton;
                // These plain flags are written as true regardless of the argument, so a value
                // changed through setSoftwareUpdate, for example, is not saved.
                newConfiguration.VersionInfo = true;
                newConfiguration.NotificationInfo = true;
                newConfiguration.NotificationInfoConn = defaultButton;
                newConfiguration.NotificationInfoDisconn = defaultButton;
                newConfiguration.NotificationInfoWarning = defaultButton;
                newConfiguration.NotificationInfoError = defaultButton;
                newConfiguration.NotificationInfoNoLicense = defaultButton;
                newConfiguration.SoftwareUpdate = true;
                // The only three values carried over from the caller's configuration.
                newConfiguration.OdcAutomaticStartup = modifiedConfiguration.isAutomaticStartup();
                newConfiguration.DisplayButtonText = modifiedConfiguration.shouldDisplayButtonText();
                newConfiguration.IndicatorRotation = modifiedConfiguration.shouldIndicatorRotate();
                newConfiguration.DisplayDevicesandOptions = true;
                newConfiguration.SelectPreferredDevice = true;
                newConfiguration.AddEditDevices = defaultCombobox;
                newConfiguration.NamedDevices = defaultCombobox;
                newConfiguration.AutoDeviceSeletion = defaultCombobox;
                newConfiguration.SelectRules = true;
                newConfiguration.AddEditRules = defaultCombobox;
                newConfiguration.DisableRules = defaultCombobox;
                newConfiguration.VoicemailNotify = defaultTextNotify;
                newConfiguration.CallJournalNotify = defaultTextNotify;
                

                // The file is written before any in-memory state changes. A failed write therefore
                // leaves the active configuration and the listeners untouched.
                if (ConfigurationManager.theDelegate.writeConfiguration2File(CONFIG_FILE, newConfiguration))
                {
                    DefaultConfigurationImpl theDefaultConfigurationImplModified = modifiedConfiguration as DefaultConfigurationImpl;
                    if (theDefaultConfigurationImplModified != null)
                    {
                        // The new object is set before listeners are notified, so a listener that
                        // calls readConfiguration from onConfigurationChanged already gets it.
                        ConfigurationManager.activeConfiguration = theDefaultConfigurationImplModified;
                        ConfigurationManager.notifyListeners();
                        success = true;
                    }
                }
                else
                {
                    log.error("Unable to write PridaLor Fusion for MS Outlook configuration to file.");
                }
            }
            else
            {
                log.error("Invalid configuration data passed. Unable to store modified configuration.");
            }
            return success;
        }

        /// <summary>
        /// These helpers fill the default elements used by writeConfiguration: enabled, with null
        /// texts, images and tooltips. DefaultConfigurationImpl's placeholders differ: they are
        /// disabled and use empty strings.
        /// </summary>
        private static void SetDefault(ref TabButton button)
        {
            button.enable = true; button.tooltip = null;
        }

        /// <summary>
        /// Menu gets no enable or disable value here; only its image and text are cleared.
        /// </summary>
        private static void SetDefault(ref Menu menu)
        {
            menu.image = null; menu.text = null;
        }

        private static void SetDefault(ref Button button)
        {
            button.enable = true; button.text = null; button.image = null; button.tooltip = null;
        }

        private static void SetDefault(ref ComboboxEntry entry)
        {
            entry.enable = true; entry.text = null; entry.tooltip = null;
        }

        private static void SetDefault(ref TextNotify text)
        {
            text.enable = true; text.text = null;
        }

        /// <summary>
        /// Returns false only for a null listener. Any other listener is appended, even if it is
        /// already registered.
        /// </summary>
        public static bool addListener(ConfigurationChangedListener listener2Inform)
        {
            bool success = false;
            if (listener2Inform != null)
            {
                log.debug("Try enter listener lock to add a listener...");
                lock (ConfigurationManager.listenersLock)
                {
                    log.debug("Listener lock to add a listener entered.");
                    ConfigurationManager.listeners.Add(listener2Inform);
                }
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Removes only the first matching entry, so a listener added twice needs two calls.
        /// Returns false for null or for a listener that is not registered.
        /// </summary>
        public static bool removeListener(ConfigurationChangedListener listener2Remove)
        {
            bool success = false;
            if (listener2Remove != null)
            {
                log.debug("Try enter listener lock to remove a listener...");
                lock (ConfigurationManager.listenersLock)
                {
                    log.debug("Listener lock to remove a listener entered.");
                    success = ConfigurationManager.listeners.Remove(listener2Remove);
                }
            }
            return success;
        }

        /// <summary>
        /// Calls the listeners in registration order, on the thread that called writeConfiguration,
        /// while holding listenersLock. A callback must not add or remove listeners on that same
        /// thread. The lock is reentrant, so the list would change under the running foreach, and
        /// the enumerator's exception would leave this method.
        /// </summary>
        private static void notifyListeners()
        {
            log.debug("Try enter listener lock for notification...");
            lock (listenersLock)
            {
                log.debug("Listener lock for notification entered.");
                log.info("Inform listeners about changes on the configuration data.");

                foreach (ConfigurationChangedListener aListener in ConfigurationManager.listeners)
                {
                    // Each callback has its own try, so a failing listener is logged and the
                    // remaining ones are still informed.
                    try
                    {
                        aListener.onConfigurationChanged();
                    }
                    catch (Exception ex)
                    {
                        log.error("Caught an unexpected exception while informing a ConfigurationChangedListener instance, details: {0}", ex);
                    }
                }
            }
        }
    }
}
