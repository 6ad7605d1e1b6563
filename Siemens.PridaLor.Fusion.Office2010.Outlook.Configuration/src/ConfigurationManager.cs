using PridaLor.Logger;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{
    /// <summary>
    /// Singleton to manage the configuration of the Outlook Plugin.
    /// <para>Currently the configuration data is available in a xml file only. The configuration data
    /// is stored in %AppData%\Siemens\Fusion\Outlook
    /// </para>
    /// </summary>
    ///
    public static class ConfigurationManager
    {
        /// <summary>
        /// LogDispatcher.Instance is read during static field initialisation, so it is available to
        /// the static constructor below, which logs on its first line.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Created once in the static constructor and shared by every read and write, so all file
        /// access goes through one serializer for ConfigurationData.
        /// </summary>
        private static ConfigurationManagerDelegate theDelegate = null;
        private static List<ConfigurationChangedListener> listeners = null;
        private static object listenersLock = null;
        private static object locker = null;
        private static readonly string configFile = "PridaLor4Outlook.Configuration.xml";
        private static System.Xml.Serialization.XmlSerializer configurationSerializer = null;
        /// <summary>
        /// Last data read from disk. It stays null when the file is missing or unreadable, and
        /// readConfiguration then tries the file again on its next call.
        /// </summary>
        private static ConfigurationData configuration = null;
        /// <summary>
        /// Object handed out to callers. writeConfiguration replaces it only after the file has
        /// been written and only when the caller passed a DefaultConfigurationImpl.
        /// </summary>
        private static DefaultConfigurationImpl activeConfiguration = null;

        #region startFusionByOutlookAutomatically
        /// <summary>
        /// Null until first read. The registry is consulted once per process and the result is
        /// cached, so later registry edits are not seen until restart.
        /// </summary>
        private static bool? startFusionByOutlookAutomatically;

        /// <summary>
        /// Indicates if Fusion for Outlook plug-in should be started automatically even if it was not started with Outlook change state.
        /// In general having this option enabled results in a higher plug-in start time for Outlook.
        /// </summary>
        private static bool StartFusionByOutlookAutomatically
        {
            get
            {
                // Any non-empty registry value, including "0" or "false", counts as enabled,
                // because only emptiness is tested. A missing value and a null result both fall
                // back to "" and count as disabled.
                if (!ConfigurationManager.startFusionByOutlookAutomatically.HasValue)
                {
                    String configPath = "Software\\Siemens\\NorsaRio\\AppIntegration\\Outlook";
                    object startFusionByOutlookAutomaticallyStr = RegistryWrapper.GetValue(Microsoft.Win32.RegistryHive.LocalMachine, configPath + @"\Config", "StartFusionByOutlookAutomatically", "", Microsoft.Win32.RegistryView.Registry32) ?? "";
                    if (startFusionByOutlookAutomaticallyStr.ToString() == "")
                    {
                        ConfigurationManager.startFusionByOutlookAutomatically = false;
                    }
                    else
                    {
                        ConfigurationManager.startFusionByOutlookAutomatically = true;
                    }
                }
                return ConfigurationManager.startFusionByOutlookAutomatically.Value;
            }
        }

        #endregion startFusionByOutlookAutomatically

        /// <summary>
        /// Runs before the first member of this class is used. A failed read here leaves
        /// activeConfiguration null, and readConfiguration retries the file later under the lock.
        /// </summary>
        static ConfigurationManager()
        {
            log.info("Enter static initializer of the ConfigurationManager.");
            listeners = new List<ConfigurationChangedListener>();
            locker = new object();
            listenersLock = new object();

            // The serializer must exist before the delegate is built, because the delegate keeps
            // this instance for every later read and write.
            configurationSerializer = new XmlSerializer(typeof(ConfigurationData));
            theDelegate = new ConfigurationManagerDelegate(configurationSerializer);
            configuration = theDelegate.readConfigurationFromFile(configFile) as ConfigurationData;
            if (null != configuration)
            {
                log.debug("Try to create the configuration");
                // The argument order must match the DefaultConfigurationImpl constructor exactly.
                // Many parameters are bools, so a swapped pair would still compile and silently
                // mix settings up. The same list is repeated in readConfiguration, and both must
                // be changed together.
                activeConfiguration = new DefaultConfigurationImpl(
                        configuration.Version,
                        configuration.Locations,
                        //we do not want to overwrite this registry setting, unless the user has changed it by the outlook plugin itself
                        configuration.OdcSaved ? configuration.OdcAutomaticStartup : StartFusionByOutlookAutomatically,
                        configuration.OfoSubscribeToAllUsersForUserPresence,
                        configuration.VoicemailSupport,
                        configuration.DisplayButtonText,
                        configuration.ConferenceDialIn,
                        configuration.ConferenceOpenConference,
                        configuration.ConferencePreventEmail,
                        configuration.ConferenceNameRecording,
                        configuration.IndicatorRotation,
                        configuration.SoftphoneToolbar,
                        configuration.maxItemsForAdHocConfContextMenu,
                        configuration.DisplaySoftphoneToolbarButton,
                        configuration.DockMode,
                        configuration.LastWebClientPage,
                        configuration.DockPosition,
                        configuration.VoicemailPreview,
                        configuration.WebCollaborationInvitationTextLanguage,
                        configuration.WebCollaborationGenerateInvitationEmail,
                        configuration.DlsSaved,
                        configuration.OdcSaved);
                log.debug("configuration created");
            }
        }

        /// <summary>
        /// Method to read the Configuration Data of the Outlook Plugin
        /// </summary>
        /// <returns>The Configuration Data holder object
        /// <see cref="Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.IConfiguration">IConfiguration</see></returns>
        public static IConfiguration readConfiguration()
        {
            log.verbose("waiting for lock");
            // The lock serialises the lazy first read with writeConfiguration, so a write cannot
            // be overwritten by a late first read.
            lock (locker)
            {
                log.verbose("lock acquired");
                if (null == activeConfiguration)
                {
                    log.debug("reading configuration for the first time");
                    // Skips a second disk read when the static constructor already loaded data but
                    // activeConfiguration has not been built from it.
                    if (null == configuration)
                    {
                        configuration = theDelegate.readConfigurationFromFile(configFile) as ConfigurationData;
                    }
                    if (null != configuration)
                    {
                        log.debug("Try to create the configuration");
                        activeConfiguration = new DefaultConfigurationImpl(
                            configuration.Version,
                            configuration.Locations,
                            //we do not want to overwrite this registry setting, unless the user has changed it by the outlook plugin itself
                            configuration.OdcSaved ? configuration.OdcAutomaticStartup : StartFusionByOutlookAutomatically,
                            configuration.OfoSubscribeToAllUsersForUserPresence,
                            configuration.VoicemailSupport,
                            configuration.DisplayButtonText,
                            configuration.ConferenceDialIn,
                            configuration.ConferenceOpenConference,
                            configuration.ConferencePreventEmail,
                            configuration.ConferenceNameRecording,
                            configuration.IndicatorRotation,
                            configuration.SoftphoneToolbar,
                            configuration.maxItemsForAdHocConfContextMenu,
                            configuration.DisplaySoftphoneToolbarButton,
                            configuration.DockMode,
                            configuration.LastWebClientPage,
                            configuration.DockPosition,
                            configuration.VoicemailPreview,
                            configuration.WebCollaborationInvitationTextLanguage,
                            configuration.WebCollaborationGenerateInvitationEmail,
                            configuration.DlsSaved,
                            configuration.OdcSaved);
                        log.debug("configuration created");
                    }
                }
                return activeConfiguration;
            }
        }

        /// <summary>Try to write a given IConfiguration.</summary>
        /// <param name="modifiedConfiguration">The new configuration to be written to a file.</param>
        /// <returns>Returns true if the given configuration could be written. False otherwise.</returns>
        public static bool writeConfiguration(IConfiguration modifiedConfiguration)
        {
            log.verbose("waiting for lock");
            lock (locker)
            {
                log.verbose("lock acquired");
                bool writeSucceeded = false;

                if (null != modifiedConfiguration)
                {
                    log.debug("try to write new configuration file");
                    //prepare data to be stored
                    ConfigurationData newConfiguration = new ConfigurationData();
                    newConfiguration.DlsSaved = modifiedConfiguration.getDlsSaved();
                    newConfiguration.ConferenceDialIn = modifiedConfiguration.isConferenceDialIn();
                    newConfiguration.ConferenceNameRecording = modifiedConfiguration.shouldRecordName();
                    newConfiguration.ConferenceOpenConference = modifiedConfiguration.isOpenConference();
                    newConfiguration.ConferencePreventEmail = modifiedConfiguration.shouldPreventEmail();
                    newConfiguration.DisplayButtonText = modifiedConfiguration.shouldDisplayButtonText();
                    newConfiguration.Locations = modifiedConfiguration.getLocations();
                    newConfiguration.OdcAutomaticStartup = modifiedConfiguration.isAutomaticStartup();
                    newConfiguration.OfoSubscribeToAllUsersForUserPresence = modifiedConfiguration.isOfoSubscribeToAllUsersForUserPresence();
                    newConfiguration.Version = modifiedConfiguration.getVersion();
                    newConfiguration.VoicemailSupport = modifiedConfiguration.isVoicemailSupported();
                    newConfiguration.IndicatorRotation = modifiedConfiguration.shouldIndicatorRotate();
                    newConfiguration.SoftphoneToolbar = modifiedConfiguration.isSoftphoneToolbarActive();
                    newConfiguration.maxItemsForAdHocConfContextMenu = modifiedConfiguration.getMaxItemsForAdHocConfContextMenu();
                    newConfiguration.DisplaySoftphoneToolbarButton = modifiedConfiguration.shouldDisplaySoftphoneToolbarButton();
                    newConfiguration.DockMode = modifiedConfiguration.DockModeEnabled();
                    newConfiguration.LastWebClientPage = modifiedConfiguration.LastWebClientPageDisplayed();
                    newConfiguration.DockPosition = modifiedConfiguration.getDockPosition();
                    newConfiguration.VoicemailPreview = modifiedConfiguration.isVoiceMailPreview();
                    newConfiguration.WebCollaborationInvitationTextLanguage = modifiedConfiguration.getWebCollaborationInvitationTextLanguage();
                    newConfiguration.WebCollaborationGenerateInvitationEmail = modifiedConfiguration.getWebCollaborationGenerateInvitationEmail();
                    newConfiguration.OdcSaved = modifiedConfiguration.getOdcSaved();
                    // The file is written before the in-memory state is swapped, so listeners are
                    // only told about data that was actually persisted.
                    if (theDelegate.writeConfiguration2File(configFile, newConfiguration))
                    {
                        DefaultConfigurationImpl writeBackConfiguration = modifiedConfiguration as DefaultConfigurationImpl;
                        if (null != writeBackConfiguration)
                        {
                            //Store the data in ConfigurationManager
                            log.debug("setting active configuration");
                            // The caller's own instance is stored, not a copy, so changes the
                            // caller makes afterwards are visible through readConfiguration
                            // without another save.
                            activeConfiguration = writeBackConfiguration;

                            //Inform those listeners interested in configuration changes
                            notifyListeners();
                            writeSucceeded = true;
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
                return writeSucceeded;
            }
        }

        /// <summary>
        /// Adds the given listener to the list of listeners to be informed on configuration information changes.
        /// <para>The listener will be added to the list.</para>
        /// <para>Return value indicates if the listener instance 'listener2Inform' would be able to receive change notifications or not.</para>
        /// </summary>
        /// <param name="listener2Inform">the instance to be added to the list of configuration change listeners</param>
        /// <returns>return true if instance 'listener2Inform' is in the list, false otherwise.
        /// <para>Note: A call to this method using a listener which is already in the list will also return 'true'.</para>
        /// </returns>
        public static bool addListener(ConfigurationChangedListener listener2Inform)
        {
            bool isInList = false;
            if (null != listener2Inform)
            {
                log.debug("Try enter listener lock to add a listener...");
                lock (listenersLock)
                {
                    log.debug("Listener lock to add a listener entered.");
                    listeners.Add(listener2Inform);
                }
                isInList = true;
            }
            return isInList;
        }

        /// <summary>
        /// Removes the given listener instance from the list of listeners to be informed on configuration information changes.
        ///<para>Return value indicates if the listener instance 'listener2Remove' has been removed from the list or not.</para>
        ///</summary>
        /// <param name="listener2Remove">the instance to be removed from the list of configuration change listeners</param>
        /// <returns>return true if the instance 'listener2Remove' is removed from the internal list, false otherwise.
        ///<para>This can only happen if the instance 'listener2Remove' has been added to the list before the method call.</para>
        /// </returns>
        public static bool removeListener(ConfigurationChangedListener listener2Remove)
        {
            bool removedFromToNotify = false;
            if (null != listener2Remove)
            {
                log.debug("Try enter listener lock to remove a listener...");
                lock (listenersLock)
                {
                    log.debug("Listener lock to remove a listener entered.");
                    /* Adjust the next line if collection is not a List or does not remove the first encountered
                     * matching element (using ReferenceEquals() operator) of the list. */
                    removedFromToNotify = listeners.Remove(listener2Remove);
                }
            }
            return removedFromToNotify;
        }

        /// <summary>Notify all ConfigurationChangeListeners about a change of the configuration data.</summary>
        /// <remarks>Exceptions occurring in any listener do not break the loop of notifying other listeners.</remarks>
        private static void notifyListeners()
        {
            log.debug("Try enter listener lock for notification...");
            lock (listenersLock)
            {
                log.debug("Listener lock for notification entered.");
                log.info("Inform listeners about changes on the configuration data.");
                // Iterates over a copy taken while holding listenersLock. A listener that calls
                // addListener or removeListener on the same thread re-enters the lock and changes
                // only the list, not the copy being enumerated.
                foreach (ConfigurationChangedListener listener in listeners.ToArray())
                {
                    try
                    {
                        listener.onConfigurationChanged();
                    }
                    catch (Exception ex)
                    {
                        log.error("Caught an unexpected exception while informing a ConfigurationChangedListener instance, details:  {0}", ex);
                    }
                }
            }
        }
    }//class ConfigurationManager
}
