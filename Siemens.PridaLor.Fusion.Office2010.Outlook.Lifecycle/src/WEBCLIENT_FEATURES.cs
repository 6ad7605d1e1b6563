namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    /// <summary>
    /// Web client views, numbered from zero in declaration order, so reordering changes every later
    /// value.
    /// </summary>
    public enum WEBCLIENT_FEATURES
    {
        /// <summary>
        /// Being first, this member is the default value of the enum.
        /// </summary>
        WC_BLANK,
        WC_CALLCONTROL,
        WC_DIRECTORYSEARCH,
        WC_CONFERENCE,
        WC_CONFERENCE_LIST,
        WC_CONTACT_LIST,
        WC_ENDPOINT,
        WC_IM,
        WC_JOURNAL,
        WC_PRESENCE,
        WC_RULES,
        WC_VOICEMAIL,
        WC_TARGET,
        WC_TMW,
        WC_TEAM,
        WC_HOME,
        WC_SURVEYS,
        // the e-mail page of the web client, for Exchange-only mail (the Outlook add-in's mail task pane)
        e_mail_ex_cha_only
    }
}
