/*
 * Holds one complete set of plugin settings in memory as plain fields with getter and setter
 * pairs. ConfigurationManager fills it positionally from the deserialized ConfigurationData, and
 * writeConfiguration reads it back through the getters to build the data it saves. No accessor
 * validates or copies anything: strings and the locations array are stored and returned by
 * reference, and numbers are taken as given. The three Menu objects are created per instance but
 * are neither constructor arguments nor read by writeConfiguration, so they are not persisted by
 * it.
 */
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{
    /// <summary>
    /// Default implementation of IConfiguration used in
    /// <see cref="Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.ConfigurationManager">ConfigurationManager</see>
    /// </summary>
    public class DefaultConfigurationImpl : IConfiguration
    {
        /// <summary>
        /// Saved and restored as the DlsSaved element; the default document that the delegate
        /// writes after a failed parse sets it to true.
        /// </summary>
        private bool dlsSaved;
        private string versionField;

        /// <summary>
        /// Kept by reference, so the array passed in or returned is shared with the caller.
        /// </summary>
        private string[] locationsField;

        /// <summary>
        /// ConfigurationManager sets this from the file value only when the saved OdcSaved flag is
        /// true; otherwise it takes the flag derived from the registry.
        /// </summary>
        private bool odcAutomaticStartupField;

        private bool ofoSubscribeToAllUsersForUserPresence;

        private bool voicemailSupportField;

        private bool displayButtonTextField;

        private bool conferenceDialInField;

        private bool conferenceOpenConferenceField;

        private bool conferencePreventEmailField;

        private bool conferenceNameRecordingField;

        private bool indicatorRotateField;

        private bool softphoneToolbarField;

        /// <summary>
        /// Not range-checked; zero or negative values are stored as given.
        /// </summary>
        private int maxItemsForAdHocConfContextMenuField;

        private bool displaySoftphoneToolbarButtonField;

        private bool dockModeField;

        private string lastWebClientPageField;

        private string dockPositionField;

        private bool voiceMailPreviewField;

        private string webCollaborationInvitationTextLanguage;

        private bool webCollaborationGenerateInvitationEmail;

        /// <summary>
        /// This flag decides, on the next load, whether the saved automatic-startup value is used
        /// or the registry-derived flag is used instead.
        /// </summary>
        private bool odcSavedField;

        /// <summary>
        /// Leaves every bool false, the int at zero, and the strings and the array null.
        /// </summary>
        public DefaultConfigurationImpl()
        {
        }

        /// <summary>
        /// The parameter order differs from the field order, and ConfigurationManager passes its
        /// arguments by position. Many adjacent parameters are bool, so a swapped pair still
        /// compiles; for example, dlsSaved is the next-to-last argument and odcSaved the last.
        /// </summary>
        public DefaultConfigurationImpl(string version, string[] locations, bool automaticStartup,
            bool ofoSubscribeToAllUsersForUserPresence, bool voicemailSupported,
            bool displayButtonText, bool conferenceDialIn,
            bool openConference, bool preventEmail, bool nameRecording, bool indicatorRotate, bool softphoneToolbar,
            int maxItemsForAdHocConfContextMenu, bool displaySoftphoneToolbarButton, bool dockMode, string lastWebClientPage, string dockPosition, bool voiceMailPreview, string webCollaborationInvitationTextLanguage, bool webCollaborationGenerateInvitationEmail, bool dlsSaved, bool odcSaved)
        {
            this.versionField = version;
            this.locationsField = locations;
            this.odcAutomaticStartupField = automaticStartup;
            this.ofoSubscribeToAllUsersForUserPresence = ofoSubscribeToAllUsersForUserPresence;
            this.voicemailSupportField = voicemailSupported;
            this.conferenceDialInField = conferenceDialIn;
            this.conferenceNameRecordingField = nameRecording;
            this.conferenceOpenConferenceField = openConference;
            this.conferencePreventEmailField = preventEmail;
            this.displayButtonTextField = displayButtonText;
            this.indicatorRotateField = indicatorRotate;
            this.softphoneToolbarField = softphoneToolbar;
            this.maxItemsForAdHocConfContextMenuField = maxItemsForAdHocConfContextMenu;
            this.displaySoftphoneToolbarButtonField = displaySoftphoneToolbarButton;
            this.dockModeField = dockMode;
            this.lastWebClientPageField = lastWebClientPage;
            this.dockPositionField = dockPosition;
            this.voiceMailPreviewField = voiceMailPreview;
            this.webCollaborationInvitationTextLanguage = webCollaborationInvitationTextLanguage;
            this.webCollaborationGenerateInvitationEmail = webCollaborationGenerateInvitationEmail;
            this.dlsSaved = dlsSaved;
            this.odcSavedField = odcSaved;
        }

        /// <summary>
        /// These initializers run for both constructors, so every instance starts with three
        /// separate, empty Menu objects.
        /// </summary>
        private Menu CallMenu = new Menu(), AdHocConfMenu = new Menu(), SchedConfMenu = new Menu();
        /// <summary>
        /// Returns the shared instance, so callers change this object's menu directly.
        /// </summary>
        public Menu getCallMenu() { return CallMenu; }
        public Menu getAdHocConfMenu() { return AdHocConfMenu; }
        public Menu getSchedConfMenu() { return SchedConfMenu; }

        public bool getDlsSaved()
        {
            return this.dlsSaved;
        }

        public string getVersion()
        {
            return this.versionField;
        }

        public string[] getLocations()
        {
            // Returns the stored array itself; changing its elements changes this configuration
            // without calling a setter.
            return this.locationsField;
        }

        /// <summary>
        /// Returns whichever value was chosen at load time (file or registry) or set later with
        /// setAutomaticStartup.
        /// </summary>
        public bool isAutomaticStartup()
        {
            return this.odcAutomaticStartupField;
        }

        public bool isOfoSubscribeToAllUsersForUserPresence()
        {
            return this.ofoSubscribeToAllUsersForUserPresence;
        }

        public bool isVoicemailSupported()
        {
            return this.voicemailSupportField;
        }

        public bool shouldDisplayButtonText()
        {
            return this.displayButtonTextField;
        }

        public bool isConferenceDialIn()
        {
            return this.conferenceDialInField;
        }

        public bool isOpenConference()
        {
            return this.conferenceOpenConferenceField;
        }

        public bool shouldPreventEmail()
        {
            return this.conferencePreventEmailField;
        }

        public bool shouldRecordName()
        {
            return this.conferenceNameRecordingField;
        }

        public bool shouldIndicatorRotate()
        {
            return this.indicatorRotateField;
        }

        public bool isSoftphoneToolbarActive()
        {
            return this.softphoneToolbarField;
        }

        /// <summary>
        /// The value is whatever was loaded or set, with no lower or upper bound applied.
        /// </summary>
        public int getMaxItemsForAdHocConfContextMenu()
        {
            return this.maxItemsForAdHocConfContextMenuField;
        }

        public string getWebCollaborationInvitationTextLanguage()
        {
            return this.webCollaborationInvitationTextLanguage;
        }

        public bool getWebCollaborationGenerateInvitationEmail()
        {
            return this.webCollaborationGenerateInvitationEmail;
        }

        /// <summary>
        /// writeConfiguration copies this into the saved data, and that saved value controls how
        /// automatic startup is read back next time.
        /// </summary>
        public bool getOdcSaved()
        {
            return this.odcSavedField;
        }

        /// <summary>
        /// Setting this to true makes the next load use the saved isAutomaticStartup value instead
        /// of the registry-derived one.
        /// </summary>
        public void setOdcSaved(bool odcSaved)
        {
            this.odcSavedField = odcSaved;
        }

        public void setWebCollaborationGenerateInvitationEmail(bool webCollaborationGenerateInvitationEmail)
        {
            this.webCollaborationGenerateInvitationEmail = webCollaborationGenerateInvitationEmail;
        }

        public void setWebCollaborationInvitationTextLanguage(string webCollaborationInvitationTextLanguage)
        {
            this.webCollaborationInvitationTextLanguage = webCollaborationInvitationTextLanguage;
        }

        public void setDlsSaved(bool dlsSaved)
        {
            this.dlsSaved = dlsSaved;
        }

        public void setVersion(string newVersion)
        {
            this.versionField = newVersion;
        }

        /// <summary>
        /// Stores the reference; if the caller later changes the array, the change shows up here.
        /// </summary>
        public void setLocations(string[] newLocations)
        {
            this.locationsField = newLocations;
        }

        /// <summary>
        /// The new value takes effect on the next load only if setOdcSaved(true) was also called
        /// before the configuration was written.
        /// </summary>
        public void setAutomaticStartup(bool newStartupState)
        {
            this.odcAutomaticStartupField = newStartupState;
        }

        public void setOfoSubscribeToAllUsersForUserPresence(bool newSubscribeState)
        {
            this.ofoSubscribeToAllUsersForUserPresence = newSubscribeState;
        }

        public void setVoiceMailSupported(bool newVoicemailSupportState)
        {
            this.voicemailSupportField = newVoicemailSupportState;
        }

        public void setDisplayButtonText(bool newDisplayButtonState)
        {
            this.displayButtonTextField = newDisplayButtonState;
        }

        public void setConferenceDialIn(bool newConferenceDialInState)
        {
            this.conferenceDialInField = newConferenceDialInState;
        }

        public void setOpenConference(bool newOpenConferenceState)
        {
            this.conferenceOpenConferenceField = newOpenConferenceState;
        }

        public void setPreventEmail(bool newPreventEmailState)
        {
            this.conferencePreventEmailField = newPreventEmailState;
        }

        public void setRecordName(bool newRecordNameState)
        {
            this.conferenceNameRecordingField = newRecordNameState;
        }

        public void setIndicatorRotate(bool newIndicatorRotateState)
        {
            this.indicatorRotateField = newIndicatorRotateState;
        }

        public void setSoftphoneToolbarState(bool newSoftphoneToolbarState)
        {
            this.softphoneToolbarField = newSoftphoneToolbarState;
        }

        /// <summary>
        /// Accepts any int, including negative values.
        /// </summary>
        public void setMaxItemsForAdHocConfContextMenu(int newMaxItemsForAdHocConfContextMenu)
        {
            this.maxItemsForAdHocConfContextMenuField = newMaxItemsForAdHocConfContextMenu;
        }

        public bool shouldDisplaySoftphoneToolbarButton()
        {
            return this.displaySoftphoneToolbarButtonField;
        }

        public void setDisplaySoftphoneToolbarButton(bool displaySoftphoneToolbarButton)
        {
            this.displaySoftphoneToolbarButtonField = displaySoftphoneToolbarButton;
        }

        public void setDockMode(bool newDockModeState)
        {
            this.dockModeField = newDockModeState;
        }

        /// <summary>
        /// Read by writeConfiguration to fill the DockMode element.
        /// </summary>
        public bool DockModeEnabled()
        {
            return this.dockModeField;
        }

        /// <summary>
        /// Stores the string unchanged; null is accepted and is saved as-is.
        /// </summary>
        public void SetLastWebClientPageDisplayed(string newLastWebClientPageDisplayed)
        {
            this.lastWebClientPageField = newLastWebClientPageDisplayed;
        }

        public string LastWebClientPageDisplayed()
        {
            return this.lastWebClientPageField;
        }

        public string getDockPosition()
        {
            return this.dockPositionField;
        }

        /// <summary>
        /// Stores the position text as given, with no check against a set of allowed values.
        /// </summary>
        public void setDockPosition(string pos)
        {
            this.dockPositionField = pos;
        }

        public bool isVoiceMailPreview()
        {
            return this.voiceMailPreviewField;
        }

        public void setVoiceMailPreview(bool useVoiceMailPreview)
        {
            this.voiceMailPreviewField = useVoiceMailPreview;
        }
    }//class DefaultConfigurationImpl
}
