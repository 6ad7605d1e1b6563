namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    using System;
    using System.Collections.Generic;

    using global::PridaLor.Logger;

    using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
    using Siemens.NorsaRio.Sdk.Osc.Common;
    using Siemens.NorsaRio.Sdk.Osc.Common.Feature;
    using Siemens.NorsaRio.Sdk.Osc.Delegates.License;

    /// <summary>
    /// Central switchboard for feature availability. The features map holds one flag per FEATUREIDS
    /// value, rebuilt from the license profile and the feature configuration on every availability
    /// notification. The wc_features and wc_features_names maps hold the embedded web-client pages.
    /// Every map access in this class goes through theLock, except theLicenseType and
    /// callcommand_customized, which are read without it.
    /// </summary>
    public static class FeatureAccessor
    {
        /// <summary>
        ///     Handles the Logging.
        /// </summary>
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        ///     The Outlook Application
        /// </summary>
        private static readonly string APPLICATION_NAME = "outlook";

        /// <summary>
        ///     The initial capacity for the <see cref="features" /> <see cref="Dictionary{TKey,TValue}" />.
        /// </summary>
        private static readonly int INITIAL_CAPACITY = 100;

        /// <summary>
        ///     The generic lock object.
        /// </summary>
        private static object theLock = null;

        /// <summary>
        ///     A Map that stores the usable <see cref="FEATUREIDS" />
        ///     given by the Feature Configuration and License managers.
        /// </summary>
        private static Dictionary<int, bool> features = null;

        /// <summary>
        ///     The current license type as described by the SDK <see cref="LicenseType" />.
        /// </summary>
        private static string theLicenseType = null;

        /// <summary>
        ///     The custom CallComand string  from the presence automation properties
        /// </summary>
        private static string callcommand_customized = null;

        /// <summary>
        /// Web-client page paths and display names, keyed by the int value of WEBCLIENT_FEATURES.
        /// They are only filled when a web-client address is configured. Entries are overwritten
        /// but never removed, so a mapping set once stays after the address is later cleared.
        /// </summary>
        private static Dictionary<int, string> wc_features;
        private static Dictionary<int, string> wc_features_names;

        static FeatureAccessor()
        {
            // Initialize the lock objects
            theLock = new object();
            // The maps and theLock must exist before onPridaLorDisconnected runs below, because
            // it locks and writes into features.
            features = new Dictionary<int, bool>(INITIAL_CAPACITY);
            wc_features = new Dictionary<int, string>(INITIAL_CAPACITY);
            wc_features_names = new Dictionary<int, string>(INITIAL_CAPACITY);

            // Set default values.                
            onPridaLorDisconnected();
            // onPridaLorDisconnected already filled the backstage flags under the lock. This
            // repeats the same reads outside the lock, while no other thread can reach the class
            // yet.
            setBackstageFeatureAccess();
        }

        /// <summary>
        ///     Returns LICENSE_TYPE received from the Lifecycle module.
        /// </summary>
        public static string getLicenseType()
        {
            // This is read without the lock. Before any availability notification it holds the
            // unlicensed default set by the static constructor.
            return theLicenseType;
        }

        /// <summary>
        ///     Check whether the given Feature is usable.
        ///     It takes the Feature Configuration as well as the
        ///     License Profiles into account.
        /// </summary>
        /// <param name="featureID">the requested feature</param>
        /// <returns>
        ///     true if the requested Feature can be used by the current user (Configuration + License)
        ///     false otherwise.
        /// </returns>
        public static bool isFeatureAccessible(int featureID)
        {
            // Features that were never written read as false. License-gated entries are simply
            // left out when the license forbids them, so "absent" and "disabled" look the same to
            // callers.
            bool myresource = false;

            // Unknown features are not accessible.
            lock (theLock)
            {
                // TryGetValue already yields false on a miss. The assignment only restates the
                // rule that unknown features are not accessible.
                if (!features.TryGetValue(featureID, out myresource))
                {
                    myresource = false;
                }
            }

            return myresource;
        }

        /// <summary>
        ///     Check whether the given Feature is usable.
        ///     It takes the Feature Configuration as well as the
        ///     License Profiles into account.
        /// </summary>
        /// <param name="enumValue">the requested feature</param>
        /// <returns>
        ///     true if the requested Feature can be used by the current user (Configuration + License)
        ///     false otherwise.
        /// </returns>
        public static bool isFeatureAccessible(FEATUREIDS enumValue)
        {
            return isFeatureAccessible(toInt(enumValue));
        }

        /// <summary>
        ///     Handles the the PridaLor is available notification from the
        ///     Lifecycle module.
        ///     Read the Feature Configuration and License Profile, check which
        ///     Features are available and available to Outlook.
        ///     Store this information in a map for quick lookups later.
        /// </summary>
        /// <param name="licenseType">
        ///     the <see cref="LicenseType" />
        /// </param>
        /// <param name="licenseProfile">
        ///     the <see cref="LicenseProfile" />
        /// </param>
        internal static void onPridaLorAvailable(LicenseType licenseType, LicenseProfile licenseProfile)
        {
            FeatureSet featureSet = null;

            log.info("Clear the old settings of available features. Will be initialized again.");
            lock (theLock)
            {
                features.Clear();
            }

            // init again
            log.info("Received notification about an available PridaLor Fusion SDK. Start work.");
            log.debug("Call onPridaLorDisconnected first.");
            // This must run before anything below. It clears the map again and reseeds the
            // always-on entries (GENERIC_NOCHECK and the two home UI groups) plus the backstage
            // flags, which the license-specific steps then add to. It also resets theLicenseType,
            // so the next line has to come after it.
            onPridaLorDisconnected();
            // Stored as the enum name string. It is written outside the lock, so a concurrent
            // getLicenseType call may briefly see the unlicensed default.
            theLicenseType = licenseType.ToString();

            // get the Configuration
            featureSet = ConfigurationManager.getFeatureConfiguration();

            // query Backstage Section
            setBackstageFeatureAccess();

            // enter the lock
            if (licenseType != LicenseType.NONE && licenseProfile != null)
            {
                // Reached only with a real license type and a non-null profile. Otherwise the map
                // keeps just the defaults seeded by onPridaLorDisconnected.
                log.debug("Read LicenseType: " + licenseType.ToString());
                log.debug("Read LicenseProfile: " + licenseProfile);

                log.debug("Try enter read/write lock...");
                lock (theLock)
                {
                    log.debug("Read/write lock entered.");
                    // Configuration-driven entries are written first. setUiGroupFeatureAccess
                    // derives its group flags from them, so it must stay last inside this block.
                    setPridaLorDefinedFeatureAccess(licenseType, licenseProfile, featureSet);
                    setOutlookDefinedFeatureAccess(featureSet, licenseProfile);

                    // This calls isFeatureAccessible, which takes theLock again. That is harmless
                    // here because C# lock (Monitor) is re-entrant on the same thread.
                    setUiGroupFeatureAccess();
                }

                log.debug("Read/Write lock left.");
            }
            else
            {
                // Without a license, only GENERIC_NOCHECK, the two home UI groups and the
                // backstage flags are available.
                log.error("The License Manager is not initialized properly.");
            }

            // This runs whether or not a license was found, and outside the lock. The page maps
            // depend only on a configured web-client address, not on the license.
            setWebClientFeatureAccess();
        }

        /// <summary>
        ///     Handles the PridaLor is not available notification from the Lifecycle module.
        /// </summary>
        internal static void onPridaLorDisconnected()
        {
            log.debug("Received notificcation that PridaLor is unavailable.");
            // Disconnecting always falls back to the unlicensed type. Any previous license stops
            // counting until the next availability notification.
            theLicenseType = LicenseType.LICENSE_TYPE_OFFICE_UNLICENSED.ToString();
            lock (theLock)
            {
                features.Clear();

                // Again query the backstage section
                setBackstageFeatureAccess();

                // Mark Features always available
                features[toInt(FEATUREIDS.GENERIC_NOCHECK)] = true;

                // Mark HomeGroups available
                features[toInt(FEATUREIDS.UIGROUP_PRESENCESELFMANAGEMENT)] = true;
                // These three entries are the only ones set to true without any configuration or
                // license check. Every other flag starts out absent, which reads as false.
                features[toInt(FEATUREIDS.UIGROUP_PRIDALORFUSION)] = true;
            }
        }

        /// <summary>
        ///     Enables features, which are defined by Outlook deployment.
        ///     Check whether the features are enabled in the FeatureSet.
        /// </summary>
        /// <param name="featureSet">
        ///     the <see cref="FeatureSet" />
        /// </param>
        /// <param name="profile">
        ///     the <see cref="LicenseProfile" />
        /// </param>
        private static void setOutlookDefinedFeatureAccess(FeatureSet featureSet, LicenseProfile profile)
        {
            bool myResult = false;
            string value = null;

            // Presence Automation.            
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.OUTLOOK_PRESENCEAUTOMATION.ToString());
            log.debug("FEATURE_PRESENCE_AUTOMATION: " + value);

            // this feature is only available when Presence management is available
            if (profile.isPresenceAllowed())
            {
                // Presence automation needs both a presence license and a configuration value of
                // "true". If either is missing, the entry is explicitly false.
                myResult = isOutlookFeatureEnabled(value);
                features[toInt(FEATUREIDS.OUTLOOK_PRESENCEAUTOMATION)] = myResult;
            }
            else
            {
                features[toInt(FEATUREIDS.OUTLOOK_PRESENCEAUTOMATION)] = false;
            }
        }

        /// <summary>
        ///     Enables the backstage features which are defined by the configuration
        /// </summary>
        private static void setBackstageFeatureAccess()
        {
            string value = null;
            bool myResult = false;
            FeatureSet featureSet = ConfigurationManager.getFeatureConfiguration();

            // About
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_ABOUT.ToString());
            log.debug("BACKSTAGE_ABOUT: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_ABOUT)] = myResult;

            // About > Show License Information
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_ABOUTLICENSE.ToString());
            log.debug("BACKSTAGE_ABOUTLICENSE: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_ABOUTLICENSE)] = myResult;

            // About > Show Component versions
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_ABOUTOFCVERSION.ToString());
            log.debug("BACKSTAGE_ABOUTOFCVERSION: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_ABOUTOFCVERSION)] = myResult;

            // About > Show Outlook Plugin Version
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_ABOUTOFOVERSION.ToString());
            log.debug("BACKSTAGE_ABOUTOFOVERSION: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_ABOUTOFOVERSION)] = myResult;

            // Maintenance
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_MAINTENANCE.ToString());
            log.debug("BACKSTAGE_MAINTENANCE: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_MAINTENANCE)] = myResult;

            // Maintenance > Show Help
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_MAINTENANCE_HELP.ToString());
            log.debug("BACKSTAGE_MAINTENANCE_HELP: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_MAINTENANCE_HELP)] = myResult;

            // Maintenance > Show Update
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_MAINTENANCE_UPDATE.ToString());
            log.debug("BACKSTAGE_MAINTENANCE_UPDATE: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_MAINTENANCE_UPDATE)] = myResult;

            // Maintenance > Show Diagnosticsinfo
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_MAINTENANCE_INFO.ToString());
            log.debug("BACKSTAGE_MAINTENANCE_INFO: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_MAINTENANCE_INFO)] = myResult;

            // Maintenance > Show Status Messages
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_MAINTENANCE_STATUS_MESSAGES.ToString());
            log.debug("BACKSTAGE_MAINTENANCE_STATUS_MESSAGES: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_MAINTENANCE_STATUS_MESSAGES)] = myResult;

            // Smart Prefix
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_OFC.ToString());
            log.debug("BACKSTAGE_OFC: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_OFC)] = myResult;

            // Smart Prefix > Show Settings
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_OFC_START.ToString());
            log.debug("BACKSTAGE_OFC_START: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_OFC_START)] = myResult;

            // Plugin Features
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_OFO.ToString());
            log.debug("BACKSTAGE_OFO: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_OFO)] = myResult;

            // Plugin Features > Enable Subscribe
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_OFO_SUBSCRIBE.ToString());
            log.debug("BACKSTAGE_OFO_SUBSCRIBE: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_OFO_SUBSCRIBE)] = myResult;

            // Status Bar Settings
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_TOOLBAR.ToString());
            log.debug("BACKSTAGE_TOOLBAR: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_TOOLBAR)] = myResult;

            // Status Bar Settings > Show Text
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_TOOLBAR_DISPLAYTEXT.ToString());
            log.debug("BACKSTAGE_TOOLBAR_DISPLAYTEXT: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_TOOLBAR_DISPLAYTEXT)] = myResult;

            // Status Bar Settings > Presence Indicator
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_TOOLBAR_INDICATION.ToString());
            log.debug("BACKSTAGE_TOOLBAR_INDICATION: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_TOOLBAR_INDICATION)] = myResult;

            // VoiceMail
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_VOICEMAIL.ToString());
            log.debug("BACKSTAGE_VOICEMAIL: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_VOICEMAIL)] = myResult;

            // VoiceMail > EnableAccessbutton
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_VOICEMAIL_ACCESS.ToString());
            log.debug("BACKSTAGE_VOICEMAIL_ACCESS: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_VOICEMAIL_ACCESS)] = myResult;

            // Conference Panel
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_CONFERENCE.ToString());
            log.debug("BACKSTAGE_CONFERENCE: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_CONFERENCE)] = myResult;

            // Dialpad
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_DOCKMODE.ToString());
            log.debug("BACKSTAGE_DOCKMODE: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_DOCKMODE)] = myResult;

            // Web Collaboration
            value = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_SHOWWEBCOLLABORATION.ToString());
            log.debug("BACKSTAGE_SHOWWEBCOLLABORATION: " + value);
            myResult = isOutlookFeatureEnabled(value);
            features[toInt(FEATUREIDS.BACKSTAGE_SHOWWEBCOLLABORATION)] = myResult;
        }

        /// <summary>
        ///     Handles 'normal' Feature Sets.
        ///     Use the License Profiles as well as the Feature Sets to
        ///     transform the 'booleans' into Application level Feature
        ///     access.
        /// </summary>
        /// <param name="licenseType">
        ///     the <see cref="LicenseType" />
        /// </param>
        /// <param name="licenseProfile">
        ///     the <see cref="LicenseProfile" />
        /// </param>
        /// <param name="featureSet">
        ///     the <see cref="FeatureSet" />
        /// </param>
        private static void setPridaLorDefinedFeatureAccess(LicenseType licenseType, LicenseProfile licenseProfile, FeatureSet featureSet)
        {
            try
            {
                // --------------------------------------------------- PridaLor Defined UI Features ---------------------------------------------------
                // Application Pane
                features[toInt(FEATUREIDS.PRIDALORPANE)] = true;
                // Once a license is present, the pane and its layout switch are always enabled,
                // with no configuration check.
                features[toInt(FEATUREIDS.PRIDALORPANE_SET_LAYOUT)] = true;
                // Call Control Sub-Feature
                CallControlFeatureGroup callControl = featureSet.getCallControl();
                log.debug("CallControlFeatureGroup: " + callControl);
                features[toInt(FEATUREIDS.CALLCONTROL_SHOWCALLCONTROLWINDOW)] = callControl.isShowCallControlWindowEnabled();
                // Directory search follows the call-control window flag, not a separate
                // configuration value.
                features[toInt(FEATUREIDS.CALLCONTROL_SHOWDIRECTORYSEARCHWINDOW)] = callControl.isShowCallControlWindowEnabled();
                // The collaboration license type never gets voicemail, even when the profile
                // allows it. The same exclusion applies to presence, rules and target below.
                if (licenseProfile.voicemailAllowed() && (!licenseType.Equals(LicenseType.LICENSE_TYPE_COLLABORATION)))
                {
                    features[toInt(FEATUREIDS.CALLCONTROL_SHOWVOICEMAILACCESSWINDOW)] = callControl.isShowVoiceMailAccessWindowEnabled();
                    features[toInt(FEATUREIDS.CALLCONTROL_VOICEMAILINDICATION)] = callControl.isVoiceMailIndicatorEnabled();
                }

                // Conference Sub-Feature
                ConferenceFeatureGroup conference = featureSet.getConference();
                log.debug("CallControlFeatureGroup: " + conference);
                if (licenseProfile.isMeetMeConferenceAllowed())
                {
                    features[toInt(FEATUREIDS.CONFERENCE_CREATECONFERENCE)] = conference.isCreateConferenceEnabled();
                    features[toInt(FEATUREIDS.CONFERENCE_SHOWCONFERENCEWINDOW)] = conference.isShowConferenceWindowEnabled();
                }

                if (licenseProfile.isAdHocConferenceAllowed())
                {
                    features[toInt(FEATUREIDS.CONFERENCE_STARTADHOCCONFERENCE)] = conference.isStartAdhocConferenceEnabled();
                }

                if (licenseProfile.isWebConferenceAllowed())
                {
                    // Web conference depends only on the license. No configuration flag is
                    // consulted.
                    features[toInt(FEATUREIDS.CONFERENCE_WEBCONFERENCE)] = true;
                }

                // Contact Sub-Feature
                ContactFeatureGroup contact = featureSet.getContact();
                log.debug("ContactFeatureGroup: " + contact);
                features[toInt(FEATUREIDS.CONTACT_SHOWCONTACTLISTWINDOW)] = contact.isShowContactListWindowEnabled();
                features[toInt(FEATUREIDS.TEAM_SHOWTEAMWINDOW)] = contact.isShowTeamWindowEnabled();

                // Endpoint Sub-Feature
                EndpointFeatureGroup endpoint = featureSet.getEndpoint();
                log.debug("EndpointFeatureGroup: " + endpoint);
                if (licenseProfile.isCallRecordingAllowed())
                {
                    features[toInt(FEATUREIDS.ENDPOINT_CALLRECORDING)] = endpoint.isActivateCallRecordEnabled();
                }

                features[toInt(FEATUREIDS.ENDPOINT_VIDEOCAMERA)] = endpoint.isActivateCameraEnabled();
                features[toInt(FEATUREIDS.ENDPOINT_DND)] = endpoint.isActivateDoNotDisturbEnabled();
                features[toInt(FEATUREIDS.ENDPOINT_MUTE)] = endpoint.isActivateMuteEnabled();
                features[toInt(FEATUREIDS.ENDPOINT_SECONDCALL)] = endpoint.isActivateSecondCallEnabled();
                features[toInt(FEATUREIDS.ENDPOINT_SECONDSET)] = endpoint.isActivateSecondSetEnabled();
                features[toInt(FEATUREIDS.ENDPOINT_SILENCE)] = endpoint.isActivateSilenceEnabled();
                features[toInt(FEATUREIDS.ENDPOINT_ANSWERANDRELEASECALL)] = endpoint.isAnswerAndReleaseCallEnabled();
                features[toInt(FEATUREIDS.ENDPOINT_AUDIOSETTINGS)] = endpoint.isChangeAudioSettingsEnabled();
                features[toInt(FEATUREIDS.ENDPOINT_DIRECTEDCALLPICKUP)] = endpoint.isDirectCallPickupEnabled();
                features[toInt(FEATUREIDS.ENDPOINT_SHOWEXTERNALSOFTPHONECTRL)] = endpoint.isshowExternalCommandBarButtonEnabled();

                // Instant Messaging Sub-Feature
                InstantMessagingFeatureGroup instantMessaging = featureSet.getInstantMessaging();
                log.debug("InstantMessagingFeatureGroup: " + instantMessaging);
                if (licenseProfile.isIMAllowed())
                {
                    features[toInt(FEATUREIDS.IM_CREATEIMSESSION)] = instantMessaging.isCreateIMSessionEnabled();
                    // The IM window follows the create-session flag. Both are enabled or disabled
                    // together.
                    features[toInt(FEATUREIDS.IM_SHOWIMWINDOW)] = instantMessaging.isCreateIMSessionEnabled();
                    features[toInt(FEATUREIDS.IM_ALWAYSCHATABLE)] = instantMessaging.isAlwaysChatableEnabled();
                }

                // Journal Sub-Feature
                JournalFeatureGroup journal = featureSet.getJournal();
                log.debug("JournalFeatureGroup: " + journal);
                features[toInt(FEATUREIDS.JOURNAL_GETJOURNALRECORD)] = journal.isGetJournalRecordsEnabled();
                features[toInt(FEATUREIDS.JOURNAL_SHOWJOURNALINDICATOR)] = journal.isJournalIndicatorEnabled();
                features[toInt(FEATUREIDS.JOURNAL_SHOWJOURNALWINDOW)] = journal.isShowJournalWindowEnabled();

                // Pearl Sub-Feature
                PearlFeatureGroup pearl = featureSet.getPearl();
                log.debug("PearlFeatureGroup: " + pearl);
                features[toInt(FEATUREIDS.PEARL_SHOWPEARL)] = pearl.isShowPearlEnabled();
                features[toInt(FEATUREIDS.PEARL_SHOWHELP)] = pearl.isShowHelpEnabled();
                features[toInt(FEATUREIDS.PEARL_SHOWINFODIALOG)] = pearl.isShowInfonabled();
                features[toInt(FEATUREIDS.PEARL_SHOWERRORSANDWARNINGS)] = pearl.isShowErrorWarningEnabled();
                features[toInt(FEATUREIDS.PEARL_UPDATE)] = pearl.isShowUpdateEnabled();

                // Presence Sub-Feature
                PresenceFeatureGroup presence = featureSet.getPresence();
                log.debug("PresenceFeatureGroup: " + presence);
                if (licenseProfile.isPresenceAllowed() && !licenseType.Equals(LicenseType.LICENSE_TYPE_COLLABORATION))
                {
                    features[toInt(FEATUREIDS.PRESENCE_SETLOCATION)] = presence.isSetLocationEnabled();
                    features[toInt(FEATUREIDS.PRESENCE_SETNOTE)] = presence.isSetNoteEnabled();
                    features[toInt(FEATUREIDS.PRESENCE_SETPRESENCESTATE)] = presence.isSetPresenceStateEnabled();
                    features[toInt(FEATUREIDS.PRESENCE_SETTIMEZONE)] = presence.isSetTimeZoneEnable();
                    features[toInt(FEATUREIDS.PRESENCE_SHOWACLWINDOW)] = presence.isShowAccessControlListWindowEnabled();
                    features[toInt(FEATUREIDS.PRESENCE_SHOWSETTINGSWINDOW)] = presence.isShowPresenceSettingsWindowEnabled();
                    features[toInt(FEATUREIDS.PRESENCE_SHOWPROFILES)] = presence.isShowProfilesEnabled();
                }

                // enable Call Comand button
                features[toInt(FEATUREIDS.PRESENCE_CALLCOMMAND)] = presence.isCallCommandEnabled();
                features[toInt(FEATUREIDS.PRESENCE_CALLCOMMAND_TEXT)] = presence.isCallCommandTextEnabled();
                // The stored text is returned as-is by getCustomizedValue, where an empty string
                // is treated the same as null.
                callcommand_customized = presence.CallCommandTextValue();

                // Rules Sub Feature
                RulesFeatureGroup rules = featureSet.getRules();
                log.debug("RulesFeatureGroup: " + rules);
                if (licenseProfile.isRulesAllowed() && !licenseType.Equals(LicenseType.LICENSE_TYPE_COLLABORATION))
                {
                    features[toInt(FEATUREIDS.RULES_SETRULE)] = rules.isSetRulesEnabled();
                    features[toInt(FEATUREIDS.RULES_SHOWRULECONFIGURATIONWINDOW)] = rules.isShowRulesConfigurationWindowEnabled();
                }

                // Target Sub-Feature
                TargetFeatureGroup target = featureSet.getTarget();
                log.debug("TargetFeatureGroup: " + target);
                // Target features are gated only by the license type. The profile is not
                // consulted.
                if (!licenseType.Equals(LicenseType.LICENSE_TYPE_COLLABORATION))
                {
                    features[toInt(FEATUREIDS.TARGET_SETPREFERREDTARGET)] = target.isSetPreferredTargetEnabled();
                    features[toInt(FEATUREIDS.TARGET_SHOWTARGETCONFIGURATIONWINDOW)] = target.isShowTargetConfigurationWindowEnabled();
                }

                // TellMeWhen Sub-Feature
                TellMeWhenFeatureGroup tellMeWhen = featureSet.getTellMeWhen();
                log.debug("TellMeWhenFeatureGroup: " + tellMeWhen);
                // Tell-me-when is gated by the presence license alone, so it stays available under
                // the collaboration license type.
                if (licenseProfile.isPresenceAllowed())
                {
                    features[toInt(FEATUREIDS.TMW_CREATEOBSERVATION)] = tellMeWhen.isCreateObservationEnabled();
                }
            }
            catch (Exception e)
            {
                // If an exception occurs, the entries written before it stay in place. The entries
                // after it stay absent and so read as false.
                log.error("Caught an unexpected exception, details:  {0}", e);
            }
        }

        /// <summary>
        ///     Setup features which are used to manage buttons and Ribbon in single-click, only UIGrounps.
        /// </summary>
        private static void setUiGroupFeatureAccess()
        {
            // UIMGroup: Self Management, Availability managed via Outlook.Account.LevelImpl
            // We allow this always, its the personal status
            features[toInt(FEATUREIDS.UIGROUP_PRESENCESELFMANAGEMENT)] = true;

            // UIMGroup: PridaLor Fusion Outlook, Availability managed via Outlook.Account.LevelImpl
            features[toInt(FEATUREIDS.UIGROUP_PRIDALORFUSION)] = true;

            // UIMGroup: PridaLor UC Features, Availability managed via Outlook.Account.LevelImpl
            features[toInt(FEATUREIDS.UIGROUP_UCFEATURE)] =
                isFeatureAccessible(FEATUREIDS.CALLCONTROL_SHOWCALLCONTROLWINDOW)
                || isFeatureAccessible(FEATUREIDS.CALLCONTROL_SHOWDIRECTORYSEARCHWINDOW)
                || isFeatureAccessible(FEATUREIDS.CONTACT_SHOWCONTACTLISTWINDOW)
                || isFeatureAccessible(FEATUREIDS.CONFERENCE_SHOWCONFERENCEWINDOW)
                || isFeatureAccessible(FEATUREIDS.JOURNAL_SHOWJOURNALWINDOW)
                || isFeatureAccessible(FEATUREIDS.CALLCONTROL_SHOWVOICEMAILACCESSWINDOW)
                || isFeatureAccessible(FEATUREIDS.RULES_SHOWRULECONFIGURATIONWINDOW)
                || isFeatureAccessible(FEATUREIDS.ENDPOINT_SHOWEXTERNALSOFTPHONECTRL);

            // UIMGroup: PridaLor UC Features for EMail Read Inspector. Used by flyout buttons later, which
            // only appear in Read Mode
            features[toInt(FEATUREIDS.UIGROUP_MAILREAD_INSPECTOR)] =
                isFeatureAccessible(FEATUREIDS.PRESENCE_SETPRESENCESTATE)
                || isFeatureAccessible(FEATUREIDS.GENERIC_NOCHECK)
                || isFeatureAccessible(FEATUREIDS.IM_CREATEIMSESSION)
                || isFeatureAccessible(FEATUREIDS.CONFERENCE_STARTADHOCCONFERENCE)
                || isFeatureAccessible(FEATUREIDS.TMW_CREATEOBSERVATION);

            // UIMGroup: PridaLor UC Features for Meeting Inspector. Used by flyout buttons later, which
            // only appear in Read Mode
            features[toInt(FEATUREIDS.UIGROUP_MEETING_INSPECTOR)] =
                isFeatureAccessible(FEATUREIDS.PRESENCE_SETPRESENCESTATE)
                || isFeatureAccessible(FEATUREIDS.GENERIC_NOCHECK)
                || isFeatureAccessible(FEATUREIDS.IM_CREATEIMSESSION)
                || isFeatureAccessible(FEATUREIDS.CONFERENCE_STARTADHOCCONFERENCE)
                || isFeatureAccessible(FEATUREIDS.TMW_CREATEOBSERVATION);

            // UIMGroup: PridaLor UC Features for Contact Inspector. Used by flyout buttons later, which
            // only appear in Read Mode
            features[toInt(FEATUREIDS.UIGROUP_CONTACT_INSPECTOR)] =
                isFeatureAccessible(FEATUREIDS.PRESENCE_SETPRESENCESTATE)
                || isFeatureAccessible(FEATUREIDS.GENERIC_NOCHECK)
                || isFeatureAccessible(FEATUREIDS.IM_CREATEIMSESSION)
                || isFeatureAccessible(FEATUREIDS.CONFERENCE_STARTADHOCCONFERENCE)
                || isFeatureAccessible(FEATUREIDS.TMW_CREATEOBSERVATION);

            // UIMGroup: PridaLor UC Features for Appointment Inspector. Used by flyout buttons later, which
            // only appear in Read Mode
            features[toInt(FEATUREIDS.UIGROUP_APPOINTMENT_INSPECTOR)] = isFeatureAccessible(FEATUREIDS.CONFERENCE_CREATECONFERENCE);
        }

        /// <summary>
        ///     Transform Feature Names into integers.
        /// </summary>
        /// <param name="enumValue">
        ///     the <see cref="Enum" />
        /// </param>
        /// <returns>
        ///     the int representation of the <see cref="Enum" />
        /// </returns>
        private static int toInt(Enum enumValue)
        {
            // Convert.ToInt32 on an enum converts its underlying value. It throws
            // OverflowException if that value does not fit in an int.
            return Convert.ToInt32(enumValue);
        }

        /// <summary>
        ///     Transform String into boolean.
        /// </summary>
        /// <param name="boolVal">the string value</param>
        /// <returns>boolean</returns>
        private static bool isOutlookFeatureEnabled(string boolVal)
        {
            bool result = false;

            try
            {
                // if the value is missing or not "true", we return false
                if (!string.IsNullOrEmpty(boolVal) && boolVal.Equals("true", StringComparison.OrdinalIgnoreCase))
                {
                    result = true;
                }
            }
            catch (Exception catchedException)
            {
                log.error(
                    "Caught an unexpected Exception while transforming the boolean string representation of the Outlook specific features. Return false. {0}",
                    catchedException);
            }

            return result;
        }

        /// <summary>
        ///     Returns the customized value of the given feature, or null if there is none.
        /// </summary>
        /// <param name="enumValue">the enum value for the enum FEATUREIDS</param>
        /// <returns>the customized value or null</returns>
        public static string getCustomizedValue(FEATUREIDS enumValue)
        {
            // Only PRESENCE_CALLCOMMAND_TEXT_VALUE has a customized value. Every other id yields
            // null.
            switch (enumValue)
            {
                case FEATUREIDS.PRESENCE_CALLCOMMAND_TEXT_VALUE:
                    // read the customized value, otherwise return null
                    if (string.IsNullOrEmpty(callcommand_customized))
                    {
                        return null;
                    }

                    return callcommand_customized;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Fills the web-client page paths and names when a web-client address is configured. If
        /// the address is null or empty, nothing is written and earlier entries remain.
        /// </summary>
        private static void setWebClientFeatureAccess()
        {
            FeatureSet featureSet = ConfigurationManager.getFeatureConfiguration();
            string myValue = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_WEBCLIENTADDRESS.ToString());

            log.debug("BACKSTAGE_WEBCLIENTADDRESS: " + myValue);
            if (!string.IsNullOrEmpty(myValue))
            {
                // Apart from WC_BLANK, these are relative paths. They are not combined with the
                // configured address here.
                wc_features[toInt(WEBCLIENT_FEATURES.WC_BLANK)] = "about:blank";

                wc_features[toInt(WEBCLIENT_FEATURES.WC_CALLCONTROL)] = "/tweb/portal/req?clickToDial&var=fusionmode:on";
                wc_features[toInt(WEBCLIENT_FEATURES.WC_DIRECTORYSEARCH)] =
                    "/tweb/address/req?listDatabases=&template=../CaPortlets/query/list/queryList.html&var=details:on&addrBooks=&maxResult=100&portalType=OS&var=fusionmode:on";
                wc_features[toInt(WEBCLIENT_FEATURES.WC_CONFERENCE)] = "/tweb/webportlets/portal/showConferenceSettings?var=fusionmode:on";
                wc_features[toInt(WEBCLIENT_FEATURES.WC_CONFERENCE_LIST)] = "/tweb/webportlets/portal/conferencesWithConnector?var=fusionmode:on";
                wc_features[toInt(WEBCLIENT_FEATURES.WC_CONTACT_LIST)] = "/tweb/webportlets/portal/addressesWithConnector?var=fusionmode:on";
                wc_features[toInt(WEBCLIENT_FEATURES.WC_ENDPOINT)] = "/tweb/webportlets/portal/showGeneralSettings?var=fusionmode:on";
                wc_features[toInt(WEBCLIENT_FEATURES.WC_IM)] = "/tweb/portal/req?clickToIM&var=fusionmode:on";
                wc_features[toInt(WEBCLIENT_FEATURES.WC_JOURNAL)] = "/tweb/webportlets/portal/journalWithConnector?var=fusionmode:on";
                wc_features[toInt(WEBCLIENT_FEATURES.WC_PRESENCE)] = "/tweb/webportlets/portal/presenceStateDialog?var=fusionmode:on";
                wc_features[toInt(WEBCLIENT_FEATURES.WC_RULES)] = "/tweb/webportlets/portal/rulesSettings?var=fusionmode:on";
                wc_features[toInt(WEBCLIENT_FEATURES.WC_VOICEMAIL)] = "/tweb/webportlets/portal/voicemailWithConnector?var=fusionmode:on";
                wc_features[toInt(WEBCLIENT_FEATURES.WC_TARGET)] =
                    "/tweb/settings/showSettings?exclusive=common&item=deviceLists&portalType=OS&viewmode=portlet&var=fusionmode:on";
                // An empty path rather than a missing key. Callers get "" for this page, not null.
                wc_features[toInt(WEBCLIENT_FEATURES.WC_TMW)] = "";  // can't embed Outlook Window into Outlook
                wc_features[toInt(WEBCLIENT_FEATURES.WC_TEAM)] = "/tweb/webportlets/portal/teamWithConnector?var=fusionmode:on";
                wc_features[toInt(WEBCLIENT_FEATURES.WC_HOME)] = "/tweb/portal/req?loadPridaLor";

                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_BLANK)] = "None";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_CALLCONTROL)] = "CallControl";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_DIRECTORYSEARCH)] = "DirectorySearch";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_CONFERENCE)] = "Conference";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_CONFERENCE_LIST)] = "ConferenceList";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_CONTACT_LIST)] = "Contacts";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_ENDPOINT)] = "Endpoint";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_IM)] = "InstantMessage";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_JOURNAL)] = "Journal";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_PRESENCE)] = "Presence";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_RULES)] = "Rules";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_VOICEMAIL)] = "VoiceMail";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_TARGET)] = "Target";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_TMW)] = "TellMeWhen";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_TEAM)] = "Team";
                wc_features_names[toInt(WEBCLIENT_FEATURES.WC_HOME)] = "Home";
            }
        }

        /// <summary>
        /// Returns the configured web-client address, trimmed and with one trailing slash removed.
        /// Returns an empty string when none is set.
        /// </summary>
        public static string GetWebClientAddress()
        {
            FeatureSet featureSet = ConfigurationManager.getFeatureConfiguration();
            string result = "";

            result = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_WEBCLIENTADDRESS.ToString());
            // Both a missing (null) and an empty property yield string.Empty, so callers never
            // receive null from this method.
            if (string.IsNullOrEmpty(result))
            {
                return string.Empty;
            }

            result = result.Trim();
            if (result.EndsWith("/"))
            {
                result = result.Substring(0, result.Length - 1);
            }

            return result;
        }

        /// <summary>
        /// Returns the page path for the given page.
        /// </summary>
        public static string GetWebClientPageAddress(WEBCLIENT_FEATURES wc_feature)
        {
            string result = "";

            lock (theLock)
            {
                // On a miss, TryGetValue sets result to null, overwriting the initial "". Before
                // any address is configured, this method returns null.
                wc_features.TryGetValue(toInt(wc_feature), out result);
            }

            return result;
        }

        /// <summary>
        /// Returns the display name for the given page. As with the address, a miss yields null.
        /// </summary>
        public static string GetWebClientPageName(WEBCLIENT_FEATURES wc_feature)
        {
            string result = "";

            lock (theLock)
            {
                wc_features_names.TryGetValue(toInt(wc_feature), out result);
            }

            return result;
        }

        /// <summary>
        /// Maps a display name back to its page id. If nothing matches, it falls back to
        /// WC_CONTACT_LIST.
        /// </summary>
        public static WEBCLIENT_FEATURES GetWebClientPageId(string wc_feature_name)
        {
            WEBCLIENT_FEATURES result = WEBCLIENT_FEATURES.WC_CONTACT_LIST;

            lock (theLock)
            {
                foreach (KeyValuePair<int, string> kv in wc_features_names)
                {
                    // This is a substring match that stops at the first hit. "Conference" is
                    // contained in both "Conference" and "ConferenceList", and an empty name
                    // matches any entry, so the outcome depends on dictionary enumeration order. A
                    // null name makes Contains throw ArgumentNullException.
                    if (kv.Value != null && kv.Value.Contains(wc_feature_name))
                    {
                        // The key is the enum's int value, so this cast reverses toInt for any id
                        // stored by setWebClientFeatureAccess.
                        result = (WEBCLIENT_FEATURES)kv.Key;
                        break;
                    }
                }
            }

            return result;
        }
    }
}
