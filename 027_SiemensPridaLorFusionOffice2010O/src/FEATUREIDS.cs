/*
 * Enumerates identifiers for individual features and UI groups of the Outlook integration, with
 * members grouped by a prefix for their area, such as call control, conference, endpoint,
 * presence, inspector UI groups and backstage pages.
 */
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    /// <summary>
    /// No member has an explicit value, so each member's value is its position counting from 0. For
    /// example, CALLCONTROL_SHOWCALLCONTROLWINDOW is 0, CONTACT_SHOWCONTACTLISTWINDOW is 8 and
    /// ENDPOINT_ANSWERANDRELEASECALL is 16. The blank lines between groups do not affect the
    /// numbering, so inserting or reordering members shifts the value of every member after that
    /// point.
    /// </summary>
    public enum FEATUREIDS
    {
        CALLCONTROL_SHOWCALLCONTROLWINDOW,
        CALLCONTROL_SHOWDIRECTORYSEARCHWINDOW,
        CALLCONTROL_SHOWVOICEMAILACCESSWINDOW,
        CALLCONTROL_VOICEMAILINDICATION,

        CONFERENCE_CREATECONFERENCE,
        CONFERENCE_SHOWCONFERENCEWINDOW,
        CONFERENCE_STARTADHOCCONFERENCE,
        CONFERENCE_WEBCONFERENCE,

        CONTACT_SHOWCONTACTLISTWINDOW,

        ENDPOINT_CALLRECORDING,
        ENDPOINT_VIDEOCAMERA,
        ENDPOINT_DND,
        ENDPOINT_MUTE,
        ENDPOINT_SECONDCALL,
        ENDPOINT_SECONDSET,
        ENDPOINT_SILENCE,

        ENDPOINT_ANSWERANDRELEASECALL,
        ENDPOINT_AUDIOSETTINGS,
        ENDPOINT_DIRECTEDCALLPICKUP,
        ENDPOINT_SHOWEXTERNALSOFTPHONECTRL,

        IM_CREATEIMSESSION,
        IM_SHOWIMWINDOW,
        IM_ALWAYSCHATABLE,

        JOURNAL_GETJOURNALRECORD,
        JOURNAL_SHOWJOURNALINDICATOR,
        JOURNAL_SHOWJOURNALWINDOW,

        PEARL_SHOWPEARL,
        PEARL_SHOWHELP,
        PEARL_SHOWINFODIALOG,
        PEARL_SHOWERRORSANDWARNINGS,
        PEARL_UPDATE,

        PRESENCE_SETLOCATION,
        PRESENCE_SETNOTE,
        PRESENCE_SETPRESENCESTATE,
        PRESENCE_SETTIMEZONE,
        PRESENCE_SHOWACLWINDOW,
        PRESENCE_SHOWSETTINGSWINDOW,
        PRESENCE_SHOWPROFILES,

        PRESENCE_CALLCOMMAND,
        PRESENCE_CALLCOMMAND_TEXT,
        PRESENCE_CALLCOMMAND_TEXT_VALUE,

        RULES_SETRULE,
        RULES_SHOWRULECONFIGURATIONWINDOW,

        TARGET_SETPREFERREDTARGET,
        TARGET_SHOWTARGETCONFIGURATIONWINDOW,

        TMW_CREATEOBSERVATION,

        UIGROUP_PRIDALORFUSION,
        UIGROUP_PRESENCESELFMANAGEMENT,
        UIGROUP_UCFEATURE,

        UIGROUP_CONTACT_INSPECTOR,
        UIGROUP_MAILREAD_INSPECTOR,
        UIGROUP_MEETING_INSPECTOR,
        UIGROUP_APPOINTMENT_INSPECTOR,

        /// <summary>
        /// By position this member has the value 53 and OUTLOOK_PRESENCEAUTOMATION has 54.
        /// </summary>
        GENERIC_NOCHECK,

        OUTLOOK_PRESENCEAUTOMATION,

        BACKSTAGE_ABOUT,
        BACKSTAGE_ABOUTLICENSE,
        BACKSTAGE_ABOUTOFCVERSION,
        BACKSTAGE_ABOUTOFOVERSION,

        BACKSTAGE_MAINTENANCE,
        BACKSTAGE_MAINTENANCE_HELP,
        BACKSTAGE_MAINTENANCE_UPDATE,
        BACKSTAGE_MAINTENANCE_INFO,
        BACKSTAGE_MAINTENANCE_STATUS_MESSAGES,

        BACKSTAGE_OFC,
        BACKSTAGE_OFC_START,

        BACKSTAGE_OFO,
        BACKSTAGE_OFO_SUBSCRIBE,

        BACKSTAGE_TOOLBAR,
        BACKSTAGE_TOOLBAR_DISPLAYTEXT,
        BACKSTAGE_TOOLBAR_INDICATION,

        BACKSTAGE_VOICEMAIL,
        BACKSTAGE_VOICEMAIL_ACCESS,

        BACKSTAGE_CONFERENCE,

        /// <summary>
        /// The last of 75 members, with the value 74. Appending new members after it keeps all
        /// existing values unchanged.
        /// </summary>
        TEAM_SHOWTEAMWINDOW
    }

}
