using Siemens.PridaLor.Fusion.Office2010.Outlook.Views;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{
    public interface IConfiguration
    {
        /// <summary>
        /// Returns the version last passed to setVersion, or the loaded version if setVersion has
        /// not been called. Because setVersion exists on the same contract, the value can change at
        /// runtime and should not be cached.
        /// </summary>
        string getVersion();

        /// <summary>
        /// Menu shown for calling. It is returned as a Menu, not a Button, so its entries belong to
        /// the Menu type in the Views namespace.
        /// </summary>
        Menu getCallMenu();

        /// <summary>
        /// Menu for ad hoc conferencing. It sits alongside isAdHocConferenceSupported and
        /// getAdHocConference, so the flag decides whether this menu is offered at all.
        /// </summary>
        Menu getAdHocConfMenu();

        /// <summary>
        /// Menu for scheduled conferencing. It sits alongside isScheduleConferenceSupported and
        /// getScheduleConference in the same way as the ad hoc set.
        /// </summary>
        Menu getSchedConfMenu();

        /// <summary>
        /// Retrieves title of the main application window
        /// </summary>
        /// <returns>Title of the main application window</returns>
        string getTitleMainWindow();

        /// <summary>
        /// Retrieves an icon used to represent the main application window.
        /// </summary>
        /// <returns>An icon used to represent the main application window</returns>
        string getMainWindowIcon();

        /// <summary>
        /// Retrieves style used when displaying main application window
        /// </summary>
        /// <returns>Style used when displaying main application window</returns>
        string getWindowStyle();

        /*
         * Configuration
         */

        /// <summary>
        /// Changes version of configuration
        /// </summary>
        /// <param name="newVersion">New configuration version</param>
        void setVersion(string newVersion);

        /*
         * Functionality of the embedded items support
         */

        /// <summary>
        /// Retrieves the call control button
        /// </summary>
        /// <returns>The call control button</returns>
        Button getCallControl();

        /// <summary>
        /// Indicates support of the voicemail
        /// </summary>
        /// <returns>true if supporting it, otherwise false</returns>
        bool isVoicemailSupported();

        /// <summary>
        /// Changes support of the voicemail
        /// </summary>
        void setVoiceMailSupported(bool newVoicemailSupportState);

        /// <summary>
        /// Indicates support of the AdHoc conferencing
        /// </summary>
        /// <returns>true if supporting it, otherwise false</returns>
        bool isAdHocConferenceSupported();

        /// <summary>
        /// Indicates support of the Scheduled Conferencing
        /// </summary>
        /// <returns>true if supporting it, otherwise false</returns>
        bool isScheduleConferenceSupported();

        /// <summary>
        /// Indicates support of the Conference List
        /// </summary>
        /// <returns>true if supporting it, otherwise false</returns>
        bool isConferenceListSupported();

        /// <summary>
        /// Tells whether the audio schema feature is offered. getAudioSchema supplies its button,
        /// which only matters when this returns true.
        /// </summary>
        bool isAudioSchemaSupported();

        /// <summary>
        /// Tells whether the video schema feature is offered. Its button comes from getVideoSchema.
        /// </summary>
        bool isVideoSchemaSupported();

        /// <summary>
        /// Tells whether the ring tones schema feature is offered. Its button comes from
        /// getRingTonesSchema.
        /// </summary>
        bool isRingTonesSchemaSupported();

        /// <summary>
        /// Tells whether the team schema feature is offered. Its button comes from getTeamSchema.
        /// </summary>
        bool isTeamSchemaSupported();

        /// <summary>
        /// Indicated support version info dialog
        /// </summary>
        /// <returns>true if supporting it, otherwise false</returns>
        bool
            shouldDisplayVersionInfo();

        /// <summary>
        /// Indicates Support of Notification Info Sign
        /// </summary>
        /// <returns>true if supporting it, otherwise false</returns>
        bool isNotificationInfoSupported();

        /// <summary>
        /// Indicates support of the the Software Update action
        /// </summary>
        /// <returns>true if supporting it, otherwise false</returns>
        bool isSoftwareUpdateSupported();

        /// <summary>
        /// Handling for the automatic login of the user mechanisms
        /// </summary>
        /// <returns>true if the automatic login should be done, otherwise false</returns>
        bool isAutomaticStartup();

        /// <summary>
        /// Changes automatic login of the user
        /// </summary>
        void setAutomaticStartup(bool newStartupState);

        /// <summary>
        /// Indicates support of the displaying button text
        /// </summary>
        /// <returns>true if the text should be displayed, otherwise false</returns>
        bool
            shouldDisplayButtonText();

        /// <summary>
        /// Changes support of the displaying button texts
        /// </summary>
        void setDisplayButtonText(bool newDisplayButtonState);

        /// <summary>
        /// Indicates support of the rotating connection indicator
        /// </summary>
        /// <returns>true if the indicator should rotate, otherwise false</returns>
        bool shouldIndicatorRotate();

        /// <summary>
        /// Changes support of the rotating connection indicator
        /// </summary>
        void setIndicatorRotate(bool newIndicatorRotateState);

        /// <summary>
        /// Indicates display Devices and Options Page
        /// </summary>
        /// <returns>true if enabled, otherwise false</returns>
        bool isDisplayDevicesandOptions();

        /// <summary>
        /// Indicates select preferred device
        /// </summary>
        /// <returns>true if enabled, otherwise false</returns>
        bool isSelectPreferredDevice();

        /// <summary>
        /// Indicates Add Edit Devices
        /// </summary>
        /// <returns>true if enabled, otherwise false</returns>
        bool isAddEditDevices();

        /// <summary>
        /// Indicates Named Devices
        /// </summary>
        /// <returns>true if enabled, otherwise false</returns>
        bool isNamedDevices();

        /// <summary>
        /// Indicates automatic device selection
        /// </summary>
        /// <returns>true if enabled, otherwise false</returns>
        bool isAutoDeviceSeletion();

        /// <summary>
        /// Indicates Select Rules
        /// </summary>
        /// <returns>true if enabled, otherwise false</returns>
        bool isSelectRules();

        /// <summary>
        /// Indicates Add Edit Rules
        /// </summary>
        /// <returns>true if enabled, otherwise false</returns>
        bool isAddEditRules();

        /// <summary>
        /// Indicates Disable Rules
        /// </summary>
        /// <returns>true if enabled, otherwise false</returns>
        bool isDisableRules();

        /// <summary>
        /// Indicates Journal field enabled
        /// </summary>
        /// <returns>true if enabled, otherwise false</returns>
        bool isCallJournalField();

        /// <summary>
        /// Indicates Pickup field enabled
        /// </summary>
        /// <returns>true if enabled, otherwise false</returns>
        bool isPickupEnabledField();

        /// <summary>
        /// Indicates TMW field enabled
        /// </summary>
        /// <returns>true if enabled, otherwise false</returns>
        bool isTMWEnabledField();

        /// <summary>
        /// First of three display pages, each returned as a TabButton. The numbered getters give a
        /// fixed count of three, so adding a page needs a new member here and in every
        /// implementation.
        /// </summary>
        TabButton getDisplayPage1();

        /// <summary>
        /// Second display page. It follows the same TabButton contract as getDisplayPage1.
        /// </summary>
        TabButton getDisplayPage2();

        /// <summary>
        /// Third display page. It follows the same TabButton contract as getDisplayPage1.
        /// </summary>
        TabButton getDisplayPage3();

        /// <summary>
        /// Button for the call journal. Whether it is enabled is reported separately by
        /// isCallJournalField, and its notification text comes from getCallJournalNotify.
        /// </summary>
        Button getCallJournal();

        /// <summary>
        /// Button for voicemail. It is governed by isVoicemailSupported, which callers can change
        /// through setVoiceMailSupported, so visibility should be re-checked rather than fixed at
        /// startup.
        /// </summary>
        Button getVoiceMail();

        /// <summary>
        /// Button for pickup. Whether it is enabled is reported by isPickupEnabledField.
        /// </summary>
        Button getPickup();

        /// <summary>
        /// Button for TMW. Whether it is enabled is reported by isTMWEnabledField.
        /// </summary>
        Button getTMW();

        /// <summary>
        /// Gets the text for the add-hoc conference button.
        /// </summary>
        /// <value>The text for the add-hoc conference button.</value>
        Button getAdHocConference();

        /// <summary>
        /// Gets the text for the scheduled conferencing button.
        /// </summary>
        /// <value>The text for scheduled conferencing button.</value>
        Button getScheduleConference();

        /// <summary>
        /// Gets the text for the conference list button.
        /// </summary>
        /// <value>The text for conference list button.</value>
        Button getConferenceList();

        /// <summary>
        /// Gets the text for the audio scheme button.
        /// </summary>
        /// <value>The text for the audio scheme button.</value>
        Button getAudioSchema();

        /// <summary>
        /// Gets the text for the video scheme button.
        /// </summary>
        /// <value>The text for the video scheme button.</value>
        Button getVideoSchema();

        /// <summary>
        /// Gets the text for the ring tones scheme button.
        /// </summary>
        /// <value>The text for the ring tones scheme button.</value>
        Button getRingTonesSchema();

        /// <summary>
        /// Gets the text for the team scheme button.
        /// </summary>
        /// <value>The text for the team scheme button.</value>
        Button getTeamSchema();

        /// <summary>
        /// Indicates Support of Notification Info Sign
        /// </summary>
        /// <returns>true if supporting it, otherwise false</returns>
        bool getNoticationInfo();

        /// <summary>
        /// Notification Information
        /// </summary>
        /// <returns>the emtered or elaborated notificaiton info status and text strings used in the ribbon button </returns>
        Button getNoticationInfoConn();

        /// <summary>
        /// Notification Information
        /// </summary>
        /// <returns>the emtered or elaborated notificaiton info status and text strings used in the ribbon button </returns>
        Button getNoticationInfoDisconn();

        /// <summary>
        /// Notification Information
        /// </summary>
        /// <returns>the emtered or elaborated notificaiton info status and text strings used in the ribbon button </returns>
        Button getNoticationInfoWarning();

        /// <summary>
        /// Notification Information
        /// </summary>
        /// <returns>the emtered or elaborated notificaiton info status and text strings used in the ribbon button </returns>
        Button getNoticationInfoError();

        /// <summary>
        /// Notification Information
        /// </summary>
        /// <returns>the emtered or elaborated notificaiton info status and text strings used in the ribbon button </returns>
        Button getNoticationInfoNoLicense();

        /// <summary>
        /// Add Edit Devices entry
        /// </summary>
        /// <returns>the entry used for adding and editing devices</returns>
         ComboboxEntry getAddEditDevices();

        /// <summary>
        /// Named Devices entry
        /// </summary>
        /// <returns>the entry used for named devices</returns>
        ComboboxEntry getNamedDevices();

        /// <summary>
        /// Automatic device entry
        /// </summary>
        /// <returns>the entry used for automatic device selection</returns>
        ComboboxEntry getAutoDevice();

        /// <summary>
        /// Add Edit Rules entry
        /// </summary>
        /// <returns>the entry used for adding and editing rules</returns>
        ComboboxEntry getAddEditRules();

        /// <summary>
        /// Disable Rules entry
        /// </summary>
        /// <returns>the entry used for disabling rules</returns>
        ComboboxEntry getDisableRules();

        /// <summary>
        /// Call journal notification
        /// </summary>
        /// <returns>the notification text for the call journal</returns>
        TextNotify getCallJournalNotify();

        /// <summary>
        /// Voicemail notification
        /// </summary>
        /// <returns>the notification text for the voicemail</returns>
        TextNotify getVoicemailNotify();
    }
}
