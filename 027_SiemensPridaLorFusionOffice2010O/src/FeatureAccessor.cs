/*
 * Keeps a process-wide table that maps integer feature IDs to on/off flags, which callers query to
 * decide whether a function may be offered. The static constructor and the disconnected handler
 * reset the table to a baseline. That baseline holds backstage entries read from the library
 * feature configuration, plus three IDs forced on. The available handler rebuilds the table from
 * the feature configuration, the license type and the license profile, then derives UI-group
 * entries as ORs of individual features. Lookups and the handlers' table writes are guarded by one
 * lock object, and any ID never written reads as not accessible.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Feature;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    /// <summary>
    /// Provide an API for check UC feature or functions accessibility
    /// during the runtime
    /// </summary>
    public static class FeatureAccessor
    {
        /// <summary>
        /// Static field initializers run in textual order before the static constructor body, so
        /// the logger is already set when the constructor calls into the handlers that log.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Application name
        /// </summary>
        private static readonly string APPLICATION_NAME = "outlook";

        /// <summary>
        /// Initial capacity of the features dictionar
        /// </summary>
        private static readonly int INITIAL_CAPACITY = 100;

        /// <summary>
        /// A lock to get excusive access to the features dictionary
        /// </summary>
        private static object theLock = null;

        /// <summary>
        /// A dictionary containing feature ID/access information pairs
        /// </summary>
        private static Dictionary<int, Boolean> features = null;

        /// <summary>
        /// The license type saved during the runtime
        /// </summary>
        private static string theLicenseType = null;

        /// <summary>
        /// Call command customizable value from license.xml
        /// </summary>
        private static string callcommand_customized = null;

        /// <summary>
        /// The license profile saved during the runtime
        /// </summary>
        public static LicenseProfile LicenseProfile = null;

        /// <summary>
        /// Provides static constructor. Initializes the features
        /// dictionary and locks
        /// </summary>
        static FeatureAccessor()
        {
            // The lock object must exist before onPridaLorDisconnected runs, because that method
            // locks on it; a null lock target would throw on first use of the class.
            theLock = new Object();
            // The capacity is only a starting size; the dictionary grows on its own if more than
            // that many distinct IDs are written.
            features = new Dictionary<int, Boolean>(INITIAL_CAPACITY);
            // Puts the table into the disconnected baseline: license type text "NONE", no profile,
            // the backstage entries, and the three always-on IDs. Until an available notification
            // arrives, this is the state every query sees.
            onPridaLorDisconnected();
            // Reads the backstage entries again from the library configuration. Writes go by key,
            // so repeating them replaces values rather than adding duplicate entries.
            setBackstageFeatureAccess();
        }

        /// <summary>
        /// Get the license type name
        /// </summary>
        /// <returns>the license type name</returns>
        public static String getLicenseType()
        {
            // After the static constructor this is never null, because the disconnected handler
            // sets it to the text of LicenseType.NONE. After an available notification it holds
            // the text of the type that was passed in, even when the license check later fails.
            return theLicenseType;
        }

        /// <summary>
        /// Get the indication, whether a UC feature or functions is accessible or not
        /// </summary>
        /// <param name="featureID">
        /// the ID of UC feature or functions
        /// </param>
        /// <returns>
        /// [true] for accessible
        /// [false] for not accessible
        /// </returns>
        public static Boolean isFeatureAccessible(int featureID)
        {
            // TryGetValue already yields false on a miss, but starting from false keeps the result
            // defined on every path.
            Boolean isAccessible = false;

            // Taking the lock keeps a lookup from running while a handler rewrites the table under
            // the same lock. C# locks are re-entrant, so the UI-group computation, which calls
            // this method while the available handler already holds the lock, does not block
            // itself.
            lock (theLock)
            {
                // A feature whose ID was never written for the current license is simply absent
                // from the table, not stored as false.
                if (!features.TryGetValue(featureID, out isAccessible))
                {
                    // Absent IDs count as not accessible; for example, CONFERENCE_CREATECONFERENCE
                    // reads false when the profile forbids meet-me conferences, because that entry
                    // is then never written.
                    isAccessible = false;
                }
            }

            // The value is returned after the lock is released; it is a snapshot and may change
            // with the next lifecycle notification.
            return isAccessible;
        }

        /// <summary>
        /// Get the indication, whether a UC feature or functions is accessible or not
        /// </summary>
        /// <param name="enumValue">
        /// the enum value of UC feature or functions
        /// </param>
        /// <returns>
        /// [true] for accessible
        /// [false] for not accessible
        /// </returns>
        public static Boolean isFeatureAccessible(FEATUREIDS enumValue)
        {
            // Converts the enum to its numeric value through toInt, so the enum and int overloads
            // read the same keys; passing (int)X and X gives the same answer.
            return isFeatureAccessible(toInt(enumValue));
        }

        /// <summary>
        /// Notification, that the Lifecycle Manager is now available
        /// </summary>
        /// <param name="licenseType">the new license type</param>
        /// <param name="licenseProfile">the new license profile</param>
        internal static void onPridaLorAvailable(LicenseType licenseType, LicenseProfile licenseProfile)
        {
            // Empties the table so no entry from a previous license survives into the new one.
            log.info("Clear the old settings of available features. Will be initialized again.");
            FeatureAccessor.features.Clear();

            log.info("Received notification about an available PridaLor Fusion SDK. Start work.");

            log.debug("Call onPridaLorDisconnected first.");
            // Resets the license fields and rewrites the baseline entries before the new values
            // are stored. If the check below fails, the table is left holding only that baseline.
            onPridaLorDisconnected();

            // The type text and profile are stored before validation, so getLicenseType and
            // LicenseProfile reflect the arguments even when the else branch is taken.
            theLicenseType = licenseType.ToString();
            LicenseProfile = licenseProfile;

            // The configuration is fetched once here and the same object is handed to both setters
            // inside the lock, so they read one consistent set of values.
            FeatureSet theFeatureSet = ConfigurationManager.getFeatureConfiguration();
            // Writes the backstage entries again; they are independent of the license and hold
            // even if the license check below fails.
            setBackstageFeatureAccess();
            // default(LicenseType) is the member whose value is zero. A type equal to it, or a
            // missing profile, leaves only the baseline in the table and logs an error instead.
            if (licenseType != default(LicenseType)
                && licenseProfile != null)
            {
                log.debug("Read LicenseType: " + licenseType.ToString());
                log.debug("Read LicenseProfile: " + licenseProfile);

                log.debug("Try enter read/write lock...");
                // Order inside the lock matters. The per-feature entries must be written first,
                // because the UI-group step reads them through isFeatureAccessible to compute its
                // OR-ed group flags. Run earlier, the groups would see absent entries and come out
                // false.
                lock (theLock)
                {
                    log.debug("Read/write lock entered.");

                    // Catches its own exceptions, so a failure there still lets the following two
                    // steps run on whatever entries were written.
                    setPridaLorDefinedFeatureAccess(licenseType,
                                                            licenseProfile,
                                                            theFeatureSet);
                    // Dereferences the profile, which the condition above has already checked for
                    // null.
                    setOutlookDefinedFeatureAccess(theFeatureSet, licenseProfile);
                    // Computes the group flags from the entries written just before. Because
                    // GENERIC_NOCHECK is set true by the disconnected handler and nothing on this
                    // path clears it, the mail, meeting and contact inspector groups come out true
                    // here.
                    setUiGroupFeatureAccess();
                }

                log.debug("Read/Write lock left.");
            }
            else
            {
                // Nothing beyond the baseline entries is set, so every license-dependent feature
                // reads false until the next available notification succeeds.
                log.error("The License Manager is not initialized properly.");
            }
        }

        /// <summary>
        /// Notification, that the Lifecycle Manager has been unloaded
        /// </summary>
        internal static void onPridaLorDisconnected()
        {
            // Runs from the static constructor as well as on an actual disconnect.
            log.debug("Received notificcation that PridaLor is unavailable.");

            // Stored as text, so after this getLicenseType returns the text form of NONE, not
            // null.
            theLicenseType = LicenseType.NONE.ToString();
            // Clears the profile, so callers reading the public field get null while disconnected.
            LicenseProfile = null;

            // The lock object must already exist here; the static constructor creates it before
            // its first call to this method.
            lock (theLock)
            {
                // Drops every license-derived entry; anything not rewritten below now reads false.
                FeatureAccessor.features.Clear();

                // Backstage entries come only from the library configuration, so they are restored
                // even without a license.
                setBackstageFeatureAccess();

                // These three IDs read true without any license. GENERIC_NOCHECK is never reset by
                // the available path, so it stays true for as long as the process runs.
                FeatureAccessor.features[toInt(FEATUREIDS.GENERIC_NOCHECK)] = true;
                FeatureAccessor.features[toInt(FEATUREIDS.UIGROUP_PRESENCESELFMANAGEMENT)] = true;
                FeatureAccessor.features[toInt(FEATUREIDS.UIGROUP_PRIDALORFUSION)] = true;
            }
        }

        /// <summary>
        /// Notification, that the Lifecycle Manager changed the
        /// limited mode status
        /// </summary>
        internal static void onLimitedModeChangedStatus()
        { }

        /// <summary>
        /// Read and set all Outlook specific features.
        /// </summary>
        /// <param name="featureSet">
        /// the feature set containing all features and access information
        /// available by the settings.
        /// </param>
        /// <param name="profile"> the license
        /// </param>
        private static void setOutlookDefinedFeatureAccess(FeatureSet featureSet, LicenseProfile profile)
        {
            // Both locals start empty and false and are overwritten below; only the final flag is
            // stored.
            String featurePresenceAutomation = null;
            Boolean valuePresenceAutomation = false;

            // The configuration key is the enum member's name under the application name, so
            // renaming the enum member changes which setting is read.
            featurePresenceAutomation = featureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.OUTLOOK_PRESENCEAUTOMATION.ToString());

            // Logs the raw text before parsing, which shows why a value such as "yes" ends up
            // false.
            log.debug("FEATURE_PRESENCE_AUTOMATION: " + featurePresenceAutomation);

            // The profile overrides the configuration. With presence not allowed the entry is
            // false whatever the setting says. With presence allowed, a value of "TRUE" gives true
            // and "1" gives false.
            if (profile.isPresenceAllowed())
            {
                // Uses the same strict text parse as the backstage entries.
                valuePresenceAutomation = isOutlookFeatureEnabled(featurePresenceAutomation);
                FeatureAccessor.features[toInt(FEATUREIDS.OUTLOOK_PRESENCEAUTOMATION)] = valuePresenceAutomation;
            }
            else
            {
                // Written explicitly rather than left absent, but a query returns false either
                // way.
                FeatureAccessor.features[toInt(FEATUREIDS.OUTLOOK_PRESENCEAUTOMATION)] = false;
            }
        }

        /// <summary>
        /// Get the backstage feature access from library config.
        /// </summary>
        private static void setBackstageFeatureAccess()
        {
            // Starts from null text and false, and each block below overwrites both before writing
            // its entry.
            String featureStatus = null;
            Boolean accessValue = false;

            //Read from library config
            FeatureSet libFeatureSet = ConfigurationManager.getFeatureConfiguration();
            // Each block follows one pattern: read the property named after the enum member, log
            // it, parse it strictly as "true", and write the flag. A missing or misspelled setting
            // becomes false, and the entry is still written. This method fetches its own
            // configuration object instead of taking one from the caller.
            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_ABOUT.ToString());
            log.debug("BACKSTAGE_ABOUT: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_ABOUT)] = accessValue;

            // Same pattern; the license-information entry depends only on the configuration text,
            // never on the license.
            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_ABOUTLICENSE.ToString());
            log.debug("BACKSTAGE_ABOUTLICENSE: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_ABOUTLICENSE)] = accessValue;

            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_ABOUTOFCVERSION.ToString());
            log.debug("BACKSTAGE_ABOUTOFCVERSION: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_ABOUTOFCVERSION)] = accessValue;

            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_ABOUTOFOVERSION.ToString());
            log.debug("BACKSTAGE_ABOUTOFOVERSION: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_ABOUTOFOVERSION)] = accessValue;

            // The maintenance entry and its help, update, info and status sub-entries are read
            // independently, so a sub-entry can be true while its parent is false.
            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_MAINTENANCE.ToString());
            log.debug("BACKSTAGE_MAINTENANCE: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_MAINTENANCE)] = accessValue;

            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_MAINTENANCE_HELP.ToString());
            log.debug("BACKSTAGE_MAINTENANCE_HELP: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_MAINTENANCE_HELP)] = accessValue;

            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_MAINTENANCE_UPDATE.ToString());
            log.debug("BACKSTAGE_MAINTENANCE_UPDATE: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_MAINTENANCE_UPDATE)] = accessValue;

            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_MAINTENANCE_INFO.ToString());
            log.debug("BACKSTAGE_MAINTENANCE_INFO: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_MAINTENANCE_INFO)] = accessValue;

            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_MAINTENANCE_STATUS_MESSAGES.ToString());
            log.debug("BACKSTAGE_MAINTENANCE_STATUS_MESSAGES: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_MAINTENANCE_STATUS_MESSAGES)] = accessValue;

            // Parent and start entries are again separate keys with separate settings.
            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_OFC.ToString());
            log.debug("BACKSTAGE_OFC: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_OFC)] = accessValue;

            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_OFC_START.ToString());
            log.debug("BACKSTAGE_OFC_START: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_OFC_START)] = accessValue;

            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_OFO.ToString());
            log.debug("BACKSTAGE_OFO: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_OFO)] = accessValue;

            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_OFO_SUBSCRIBE.ToString());
            log.debug("BACKSTAGE_OFO_SUBSCRIBE: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_OFO_SUBSCRIBE)] = accessValue;

            // The toolbar entry and its display-text and indication sub-entries each come from
            // their own setting.
            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_TOOLBAR.ToString());
            log.debug("BACKSTAGE_TOOLBAR: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_TOOLBAR)] = accessValue;

            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_TOOLBAR_DISPLAYTEXT.ToString());
            log.debug("BACKSTAGE_TOOLBAR_DISPLAYTEXT: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_TOOLBAR_DISPLAYTEXT)] = accessValue;

            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_TOOLBAR_INDICATION.ToString());
            log.debug("BACKSTAGE_TOOLBAR_INDICATION: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_TOOLBAR_INDICATION)] = accessValue;

            // The voicemail backstage entries depend only on configuration here, unlike the
            // call-control voicemail entries, which the license type also gates.
            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_VOICEMAIL.ToString());
            log.debug("BACKSTAGE_VOICEMAIL: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_VOICEMAIL)] = accessValue;

            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_VOICEMAIL_ACCESS.ToString());
            log.debug("BACKSTAGE_VOICEMAIL_ACCESS: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_VOICEMAIL_ACCESS)] = accessValue;

            // Last backstage entry; adding a new one means repeating the same four lines with its
            // enum member.
            featureStatus = libFeatureSet.getApplicationProperty(APPLICATION_NAME, FEATUREIDS.BACKSTAGE_CONFERENCE.ToString());
            log.debug("BACKSTAGE_CONFERENCE: " + featureStatus);
            accessValue = isOutlookFeatureEnabled(featureStatus);
            FeatureAccessor.features[toInt(FEATUREIDS.BACKSTAGE_CONFERENCE)] = accessValue;
        }
        /// <summary>
        /// Read and set all PridaLor-library defined features.
        /// Refer to the PridaLor library configuration file: OSFSDK.config.xml with section featureSet
        /// </summary>
        /// <param name="licenseType">
        /// the license type
        /// </param>
        /// <param name="licenseProfile">
        /// the license profile containing more license information
        /// </param>
        /// <param name="featureSet">
        /// the feature set containing all features and access information
        /// available by the settings
        /// </param>
        private static void setPridaLorDefinedFeatureAccess(LicenseType licenseType,
                                                     LicenseProfile licenseProfile,
                                                     FeatureSet featureSet)
        {
            // Any exception thrown while reading a group is logged and ends this method. Entries
            // written before the failure stay in place, and those after it stay absent, so they
            // read false.
            try
            {
                // Read first the PridaLor-specific features and functions
                // - UC feature: CallControlFeatureGroup
                //
                CallControlFeatureGroup callControlFeatureGroup = featureSet.getCallControl();
                // Each group's object is logged before use, so its state appears in the debug log
                // even if a later call fails.
                log.debug("CallControlFeatureGroup: " + callControlFeatureGroup);
                // The call-control window entries are written for every license type, using only
                // the configuration value.
                FeatureAccessor.features[toInt(FEATUREIDS.CALLCONTROL_SHOWCALLCONTROLWINDOW)] = callControlFeatureGroup.isShowCallControlWindowEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.CALLCONTROL_SHOWDIRECTORYSEARCHWINDOW)] = callControlFeatureGroup.isShowCallControlWindowEnabled();

                // SMALL_TALK licenses never get the voicemail entries, so they stay absent and
                // read false.
                if (!licenseType.Equals(LicenseType.SMALL_TALK))
                {
                    // Under any other license type the voicemail flags come straight from the
                    // configuration.
                    FeatureAccessor.features[toInt(FEATUREIDS.CALLCONTROL_SHOWVOICEMAILACCESSWINDOW)] = callControlFeatureGroup.isShowVoiceMailAccessWindowEnabled();
                    FeatureAccessor.features[toInt(FEATUREIDS.CALLCONTROL_VOICEMAILINDICATION)] = callControlFeatureGroup.isVoiceMailIndicatorEnabled();
                }

                // - UC feature: ConferenceFeatureGroup
                //
                ConferenceFeatureGroup conferenceFeatureGroup = featureSet.getConference();
                log.debug("CallControlFeatureGroup: " + conferenceFeatureGroup);
                // This entry exists only when the profile allows meet-me conferences; otherwise it
                // stays absent.
                if (licenseProfile.isMeetMeConferenceAllowed())
                {
                    FeatureAccessor.features[toInt(FEATUREIDS.CONFERENCE_CREATECONFERENCE)] = conferenceFeatureGroup.isCreateConferenceEnabled();
                }

                // Only this one license type writes the conference-window entry, so under every
                // other type it reads false.
                if (licenseType.Equals(LicenseType.PRIDALOR_PERSONAL_EDITION))
                {
                    FeatureAccessor.features[toInt(FEATUREIDS.CONFERENCE_SHOWCONFERENCEWINDOW)] = conferenceFeatureGroup.isShowConferenceWindowEnabled();
                }

                // The ad hoc entry also feeds the inspector group flags computed later.
                if (licenseProfile.isAdHocConferenceAllowed())
                {
                    FeatureAccessor.features[toInt(FEATUREIDS.CONFERENCE_STARTADHOCCONFERENCE)] = conferenceFeatureGroup.isStartAdhocConferenceEnabled();
                }

                if (licenseProfile.isWebConferenceAllowed())
                {
                    // Set true from the profile alone, with no configuration setting consulted.
                    FeatureAccessor.features[toInt(FEATUREIDS.CONFERENCE_WEBCONFERENCE)] = true;
                }

                // - UC feature: ContactFeatureGroup
                //
                ContactFeatureGroup contactFeatureGroup = featureSet.getContact();
                log.debug("ContactFeatureGroup: " + contactFeatureGroup);
                // The contact and team window entries come from the same contact group object and
                // ignore the license.
                FeatureAccessor.features[toInt(FEATUREIDS.CONTACT_SHOWCONTACTLISTWINDOW)] = contactFeatureGroup.isShowContactListWindowEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.TEAM_SHOWTEAMWINDOW)] = contactFeatureGroup.isShowTeamWindowEnabled();

                // - UC feature: EndpointFeatureGroup
                //
                EndpointFeatureGroup endpointFeatureGroup = featureSet.getEndpoint();
                log.debug("EndpointFeatureGroup: " + endpointFeatureGroup);
                // Only call recording in this group is gated by the profile; the remaining
                // endpoint entries below are written for every license.
                if (licenseProfile.isCallRecordingAllowed())
                {
                    FeatureAccessor.features[toInt(FEATUREIDS.ENDPOINT_CALLRECORDING)] = endpointFeatureGroup.isActivateCallRecordEnabled();
                }
                // Each endpoint flag is copied one-to-one from the configuration object.
                FeatureAccessor.features[toInt(FEATUREIDS.ENDPOINT_VIDEOCAMERA)] = endpointFeatureGroup.isActivateCameraEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.ENDPOINT_DND)] = endpointFeatureGroup.isActivateDoNotDisturbEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.ENDPOINT_MUTE)] = endpointFeatureGroup.isActivateMuteEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.ENDPOINT_SECONDCALL)] = endpointFeatureGroup.isActivateSecondCallEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.ENDPOINT_SECONDSET)] = endpointFeatureGroup.isActivateSecondSetEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.ENDPOINT_SILENCE)] = endpointFeatureGroup.isActivateSilenceEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.ENDPOINT_ANSWERANDRELEASECALL)] = endpointFeatureGroup.isAnswerAndReleaseCallEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.ENDPOINT_AUDIOSETTINGS)] = endpointFeatureGroup.isChangeAudioSettingsEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.ENDPOINT_DIRECTEDCALLPICKUP)] = endpointFeatureGroup.isDirectCallPickupEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.ENDPOINT_SHOWEXTERNALSOFTPHONECTRL)] = endpointFeatureGroup.isshowExternalCommandBarButtonEnabled();

                // - UC feature: InstantMessagingFeatureGroup
                //
                InstantMessagingFeatureGroup imFeatureGroup = featureSet.getInstantMessaging();
                log.debug("InstantMessagingFeatureGroup: " + imFeatureGroup);
                // All three instant-messaging entries need the profile's IM permission; without it
                // they stay absent.
                if (licenseProfile.isIMAllowed())
                {
                    FeatureAccessor.features[toInt(FEATUREIDS.IM_CREATEIMSESSION)] = imFeatureGroup.isCreateIMSessionEnabled();
                    FeatureAccessor.features[toInt(FEATUREIDS.IM_SHOWIMWINDOW)] = imFeatureGroup.isCreateIMSessionEnabled();
                    FeatureAccessor.features[toInt(FEATUREIDS.IM_ALWAYSCHATABLE)] = imFeatureGroup.isAlwaysChatableEnabled();
                }

                // - UC feature: JournalFeatureGroup
                //
                JournalFeatureGroup journalFeatureGroup = featureSet.getJournal();
                log.debug("JournalFeatureGroup: " + journalFeatureGroup);
                // The journal entries are written for every license, from configuration alone.
                FeatureAccessor.features[toInt(FEATUREIDS.JOURNAL_GETJOURNALRECORD)] = journalFeatureGroup.isGetJournalRecordsEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.JOURNAL_SHOWJOURNALINDICATOR)] = journalFeatureGroup.isJournalIndicatorEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.JOURNAL_SHOWJOURNALWINDOW)] = journalFeatureGroup.isShowJournalWindowEnabled();

                // - UC feature: PearlFeatureGroup
                //
                PearlFeatureGroup pearlFeatureGroup = featureSet.getPearl();
                log.debug("PearlFeatureGroup: " + pearlFeatureGroup);
                // The pearl entries are also unconditional with respect to the license.
                FeatureAccessor.features[toInt(FEATUREIDS.PEARL_SHOWPEARL)] = pearlFeatureGroup.isShowPearlEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.PEARL_SHOWHELP)] = pearlFeatureGroup.isShowHelpEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.PEARL_SHOWINFODIALOG)] = pearlFeatureGroup.isShowInfonabled();
                FeatureAccessor.features[toInt(FEATUREIDS.PEARL_SHOWERRORSANDWARNINGS)] = pearlFeatureGroup.isShowErrorWarningEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.PEARL_UPDATE)] = pearlFeatureGroup.isShowUpdateEnabled();

                // - UC feature: PresenceFeatureGroup
                //
                PresenceFeatureGroup presenceFeatureGroup = featureSet.getPresence();
                log.debug("PresenceFeatureGroup: " + presenceFeatureGroup);
                // Presence self-management needs both the profile permission and a license type
                // other than SMALL_TALK; failing either leaves all seven entries absent.
                if (licenseProfile.isPresenceAllowed() && !licenseType.Equals(LicenseType.SMALL_TALK))
                {
                    FeatureAccessor.features[toInt(FEATUREIDS.PRESENCE_SETLOCATION)] = presenceFeatureGroup.isSetLocationEnabled();
                    FeatureAccessor.features[toInt(FEATUREIDS.PRESENCE_SETNOTE)] = presenceFeatureGroup.isSetNoteEnabled();
                    FeatureAccessor.features[toInt(FEATUREIDS.PRESENCE_SETPRESENCESTATE)] = presenceFeatureGroup.isSetPresenceStateEnabled();
                    FeatureAccessor.features[toInt(FEATUREIDS.PRESENCE_SETTIMEZONE)] = presenceFeatureGroup.isSetTimeZoneEnable();
                    FeatureAccessor.features[toInt(FEATUREIDS.PRESENCE_SHOWACLWINDOW)] = presenceFeatureGroup.isShowAccessControlListWindowEnabled();
                    FeatureAccessor.features[toInt(FEATUREIDS.PRESENCE_SHOWSETTINGSWINDOW)] = presenceFeatureGroup.isShowPresenceSettingsWindowEnabled();
                    FeatureAccessor.features[toInt(FEATUREIDS.PRESENCE_SHOWPROFILES)] = presenceFeatureGroup.isShowProfilesEnabled();
                }
                // The call-command entries sit outside the presence gate, so they are set even
                // when presence is not allowed.
                FeatureAccessor.features[toInt(FEATUREIDS.PRESENCE_CALLCOMMAND)] = presenceFeatureGroup.isCallCommandEnabled();
                FeatureAccessor.features[toInt(FEATUREIDS.PRESENCE_CALLCOMMAND_TEXT)] = presenceFeatureGroup.isCallCommandTextEnabled();
                // Keeps the configured text for getCustomizedValue. The disconnected handler does
                // not clear this field, so the last text read stays available after a disconnect.
                callcommand_customized = presenceFeatureGroup.CallCommandTextValue();


                // - UC feature: RulesFeatureGroup
                //
                RulesFeatureGroup rulesFeatureGroup = featureSet.getRules();
                log.debug("RulesFeatureGroup: " + rulesFeatureGroup);
                // The rules entries follow the same double condition as the presence block.
                if (licenseProfile.isRulesAllowed() && !licenseType.Equals(LicenseType.SMALL_TALK))
                {
                    FeatureAccessor.features[toInt(FEATUREIDS.RULES_SETRULE)] = rulesFeatureGroup.isSetRulesEnabled();
                    FeatureAccessor.features[toInt(FEATUREIDS.RULES_SHOWRULECONFIGURATIONWINDOW)] = rulesFeatureGroup.isShowRulesConfigurationWindowEnabled();
                }

                // - UC feature: TargetFeatureGroup
                //
                TargetFeatureGroup targetFeatureGroup = featureSet.getTarget();
                log.debug("TargetFeatureGroup: " + targetFeatureGroup);
                // The target entries are excluded only by license type; the profile is not
                // consulted.
                if (!licenseType.Equals(LicenseType.SMALL_TALK))
                {
                    FeatureAccessor.features[toInt(FEATUREIDS.TARGET_SETPREFERREDTARGET)] = targetFeatureGroup.isSetPreferredTargetEnabled();
                    FeatureAccessor.features[toInt(FEATUREIDS.TARGET_SHOWTARGETCONFIGURATIONWINDOW)] = targetFeatureGroup.isShowTargetConfigurationWindowEnabled();
                }

                // - UC feature: TellMeWhenFeatureGroup
                //
                TellMeWhenFeatureGroup tellMeWhenFeatureGroup = featureSet.getTellMeWhen();
                log.debug("TellMeWhenFeatureGroup: " + tellMeWhenFeatureGroup);
                // Observation creation depends on the presence permission alone, so unlike the
                // presence block it is also set under SMALL_TALK.
                if (licenseProfile.isPresenceAllowed())
                {
                    FeatureAccessor.features[toInt(FEATUREIDS.TMW_CREATEOBSERVATION)] = tellMeWhenFeatureGroup.isCreateObservationEnabled();
                }
            }
            catch (Exception exc)
            {
                // The exception is logged and not rethrown, so the caller goes on to the
                // Outlook-defined entries and the UI-group step.
                log.error("Caught an unexpected exception, details: {0}", exc);
            }
        }

        /// <summary>
        /// Read and set (compute after all features read) all UIGroup defined features.
        /// Refer to the library configuration file: OSFSDK.config.xml with section featureSet.
        /// </summary>
        private static void setUiGroupFeatureAccess()
        {
            //     --> Fusion for PridaLor group
            FeatureAccessor.features[toInt(FEATUREIDS.UIGROUP_PRESENCESELFMANAGEMENT)] = true;

            //     --> Add-in functions group
            FeatureAccessor.features[toInt(FEATUREIDS.UIGROUP_PRIDALORFUSION)] = true;

            //     --> PridaLor fusion group
            FeatureAccessor.features[toInt(FEATUREIDS.UIGROUP_UCFEATURE)] =
                isFeatureAccessible(FEATUREIDS.CALLCONTROL_SHOWCALLCONTROLWINDOW) ||
                isFeatureAccessible(FEATUREIDS.CALLCONTROL_SHOWDIRECTORYSEARCHWINDOW) ||
                isFeatureAccessible(FEATUREIDS.CONTACT_SHOWCONTACTLISTWINDOW) ||
                isFeatureAccessible(FEATUREIDS.CONFERENCE_SHOWCONFERENCEWINDOW) ||
                isFeatureAccessible(FEATUREIDS.JOURNAL_SHOWJOURNALWINDOW) ||
                isFeatureAccessible(FEATUREIDS.CALLCONTROL_SHOWVOICEMAILACCESSWINDOW) ||
                isFeatureAccessible(FEATUREIDS.RULES_SHOWRULECONFIGURATIONWINDOW) ||
                isFeatureAccessible(FEATUREIDS.ENDPOINT_SHOWEXTERNALSOFTPHONECTRL);

            //     --> MailRead inspector group
            FeatureAccessor.features[toInt(FEATUREIDS.UIGROUP_MAILREAD_INSPECTOR)] =
                isFeatureAccessible(FEATUREIDS.PRESENCE_SETPRESENCESTATE) ||
                isFeatureAccessible(FEATUREIDS.GENERIC_NOCHECK) ||
                isFeatureAccessible(FEATUREIDS.IM_CREATEIMSESSION) ||
                isFeatureAccessible(FEATUREIDS.CONFERENCE_STARTADHOCCONFERENCE) ||
                isFeatureAccessible(FEATUREIDS.TMW_CREATEOBSERVATION);

            //     --> MeetingRead inspector group
            FeatureAccessor.features[toInt(FEATUREIDS.UIGROUP_MEETING_INSPECTOR)] =
                isFeatureAccessible(FEATUREIDS.PRESENCE_SETPRESENCESTATE) ||
                isFeatureAccessible(FEATUREIDS.GENERIC_NOCHECK) ||
                isFeatureAccessible(FEATUREIDS.IM_CREATEIMSESSION) ||
                isFeatureAccessible(FEATUREIDS.CONFERENCE_STARTADHOCCONFERENCE) ||
                isFeatureAccessible(FEATUREIDS.TMW_CREATEOBSERVATION);

            //     --> ContactRead inspector group
            FeatureAccessor.features[toInt(FEATUREIDS.UIGROUP_CONTACT_INSPECTOR)] =
                isFeatureAccessible(FEATUREIDS.PRESENCE_SETPRESENCESTATE) ||
                isFeatureAccessible(FEATUREIDS.GENERIC_NOCHECK) ||
                isFeatureAccessible(FEATUREIDS.IM_CREATEIMSESSION) ||
                isFeatureAccessible(FEATUREIDS.CONFERENCE_STARTADHOCCONFERENCE) ||
                isFeatureAccessible(FEATUREIDS.TMW_CREATEOBSERVATION);

            //     --> AppointmentRead inspector group
            FeatureAccessor.features[toInt(FEATUREIDS.UIGROUP_APPOINTMENT_INSPECTOR)] =
                isFeatureAccessible(FEATUREIDS.CONFERENCE_CREATECONFERENCE);
        }

        /// <summary>
        /// convert enum member to int
        /// </summary>
        /// <param name="enumValue">
        /// enum value
        /// </param>
        /// <returns>
        /// value of enum member
        /// </returns>
        private static int toInt(System.Enum enumValue)
        {
            // Convert.ToInt32 on a boxed enum returns its numeric value; an enum member whose
            // value falls outside the int range would throw an OverflowException.
            return System.Convert.ToInt32(enumValue);
        }

        /// <summary>
        /// Check if feature is "true"
        /// </summary>
        /// <param name="boolVal">config value to query</param>
        /// <returns>true/false</returns>
        private static Boolean isOutlookFeatureEnabled(string boolVal)
        {
            // Starts as false, so every path that does not match exactly yields false.
            Boolean boolValue = false;

            try
            {
                // Null and empty text skip the comparison and give false.
                if (!string.IsNullOrEmpty(boolVal))
                {
                    // Only the exact word "true" in any casing matches. "True" and "TRUE" give
                    // true, while " true", "1" and "yes" all give false.
                    if (boolVal.Equals("true", StringComparison.OrdinalIgnoreCase))
                    {
                        boolValue = true;
                    }
                }
            }
            catch (Exception exc)
            {
                // The exception is logged and false is returned, so a configuration read never
                // propagates an error through this helper.
                log.error("Caught an unexpected Exception while transforming the boolean string representation of the Outlook specific features. Return false. {0}", exc);
            }

            // The result is written into the table by the caller.
            return boolValue;
        }

        /// <summary>
        /// Get the customized value of a feature, if there is any
        /// </summary>
        /// <param name="enumValue">the enum value of feature id</param>
        /// <returns>the customized value or null</returns>
        public static string getCustomizedValue(FEATUREIDS enumValue)
        {
            // Only this one feature ID has a customized value; every other ID falls through to
            // null.
            if (enumValue == FEATUREIDS.PRESENCE_CALLCOMMAND_TEXT_VALUE)
            {
                // An empty configured text is treated the same as none, so callers only need to
                // check for null.
                if (string.IsNullOrEmpty(callcommand_customized))
                {
                    return null;
                }
                else
                {
                    // Returns the text last stored by the available handler's feature reading;
                    // this can still be set after a disconnect.
                    return callcommand_customized;
                }
            }
            // Reached for every ID other than the call-command text value.
            return null;
        }
    }
}
