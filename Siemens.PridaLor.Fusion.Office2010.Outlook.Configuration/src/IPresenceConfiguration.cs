namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{
    /*-----------------------------------------------------------------------
     * Type: ConfigurationChangedListener
     *
     * Description: interface to be used for notifications on PridaLor4Outlook configuration changes
     -----------------------------------------------------------------------*/
    public interface ConfigurationChangedListener
    {
        /// <summary>
        /// Called after each successful profile write, while the listener lock is held; exceptions
        /// thrown here are logged and swallowed.
        /// </summary>
        void onConfigurationChanged();
    }

    /*-----------------------------------------------------------------------
     * Type: IConfiguration
     *
     * Description: inteface to load and store  presence configuration
     -----------------------------------------------------------------------*/
    public interface IConfiguration
    {
        // dls saved
        bool getDlsSaved();

        /// <summary>
        /// Only the getter/setter pair is fixed here; how the value persists is up to the
        /// implementation.
        /// </summary>
        void setDlsSaved(bool dlsSaved);

        // version of the current deployment
        string getVersion();

        /// <summary>
        /// Version of the deployment this configuration belongs to.
        /// </summary>
        void setVersion(string newVersion);

        // custom menu entries of Lync (the Lync exe writes them into Lync's registry)
        Menu getCallMenu();
        Menu getAdHocConfMenu();
        Menu getSchedConfMenu();

        // available locations (work, mobile, home...)
        string[] getLocations();

        /// <summary>
        /// Replaces the whole set of locations at once rather than adding to it.
        /// </summary>
        void setLocations(string[] newLocations);

        // automatic startup
        bool isAutomaticStartup();

        /// <summary>
        /// Pairs with isAutomaticStartup.
        /// </summary>
        void setAutomaticStartup(bool newStartupState);

        // subscribe groupareas for user presence
        bool isOfoSubscribeToAllUsersForUserPresence();

        /// <summary>
        /// Pairs with isOfoSubscribeToAllUsersForUserPresence.
        /// </summary>
        void setOfoSubscribeToAllUsersForUserPresence(bool newSubscribepState);

        // voicemail support
        bool isVoicemailSupported();

        /// <summary>
        /// The setter spells VoiceMail with a capital M while the getter does not.
        /// </summary>
        void setVoiceMailSupported(bool newVoicemailSupportState);

        // button text shall be shown
        bool shouldDisplayButtonText();

        /// <summary>
        /// Pairs with shouldDisplayButtonText.
        /// </summary>
        void setDisplayButtonText(bool newDisplayButtonState);

        // conference shall be dial-in type
        bool isConferenceDialIn();

        /// <summary>
        /// Pairs with isConferenceDialIn.
        /// </summary>
        void setConferenceDialIn(bool newConferenceDialInState);

        // conference shall be open conference type
        bool isOpenConference();

        /// <summary>
        /// Pairs with isOpenConference.
        /// </summary>
        void setOpenConference(bool newOpenConferenceState);

        // email sending has to be prevented
        bool shouldPreventEmail();

        /// <summary>
        /// Pairs with shouldPreventEmail.
        /// </summary>
        void setPreventEmail(bool newPreventEmailState);

        // file store dialog shall be opened to get the record file name
        bool shouldRecordName();

        /// <summary>
        /// Pairs with shouldRecordName.
        /// </summary>
        void setRecordName(bool newRecordNameState);

        // connection indicator shall be rotated during login state
        bool shouldIndicatorRotate();

        /// <summary>
        /// Pairs with shouldIndicatorRotate.
        /// </summary>
        void setIndicatorRotate(bool newIndicatorRotateState);

        // softphone toolbar feature is active
        bool isSoftphoneToolbarActive();

        /// <summary>
        /// Pairs with isSoftphoneToolbarActive.
        /// </summary>
        void setSoftphoneToolbarState(bool newSoftphoneToolbarState);

        // max items for conference context menu
        int getMaxItemsForAdHocConfContextMenu();

	    // default web collaboration invitation text language
		string getWebCollaborationInvitationTextLanguage();

		// max items for conference context menu
		void setMaxItemsForAdHocConfContextMenu(int newMaxItemsForAdHocConfContextMenu);

        // floating window feature -> softphone toolbar visible
        bool shouldDisplaySoftphoneToolbarButton();

        // static window feature
        void setDockMode(bool newDockModeState);

        // static window feature
        bool DockModeEnabled();

        // floating window feature -> last webclient page to be displayed
        string LastWebClientPageDisplayed();

        // floating window feature -> last webclient page to be displayed
        void SetLastWebClientPageDisplayed(string webclientpage);

        // floating window feature -> docking position
        string getDockPosition();

        // floating window feature -> docking position
        void setDockPosition(string pos);

        // floating window feature -> voicemail preview
        bool isVoiceMailPreview();

        // floating window feature -> voicemail preview
        void setVoiceMailPreview(bool useVoiceMailPreview);

		// default web collaboration invitation text language
		void setWebCollaborationInvitationTextLanguage(string webCollaborationInvitationTextLanguage);

		/// <summary>
		/// Whether an invitation email is generated for web collaboration.
		/// </summary>
		bool getWebCollaborationGenerateInvitationEmail();

		void setWebCollaborationGenerateInvitationEmail(bool webCollaborationGenerateInvitationEmail);

        /// <summary>
        /// Flag kept in the same way as getDlsSaved.
        /// </summary>
        bool getOdcSaved();

        void setOdcSaved(bool odcSaved);
    }
}
