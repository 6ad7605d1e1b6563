/*
 * Holds one complete set of add-in settings behind the IConfiguration getters and a few setters.
 * The full constructor copies every value. Through the SetOrDefault overloads it replaces each
 * null Menu, TabButton, Button, ComboboxEntry and TextNotify with a new disabled placeholder, so
 * the accessors that read enable need no null checks. Element objects that are not null are kept
 * by reference, not copied. ConfigurationManager builds instances from the deserialized file, and
 * its writeConfiguration reads three of the flags back.
 */
using System;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{
    public class DefaultConfigurationImpl : IConfiguration
    {
        // configuration object
        private string versionField;
        /// <summary>
        /// The three menus are never null after the full constructor. A missing menu becomes a Menu
        /// with disable set and an empty image and text.
        /// </summary>
        private Menu CallMenu;
        private Menu AdHocConfMenu;
        private Menu SchedConfMenu;
        /// <summary>
        /// Title and icon are stored as given and may be null; unlike WindowStyle, they get no
        /// default.
        /// </summary>
        private string TitleMainWindow;
        private string MainWindowIcon;
        /// <summary>
        /// Never null after the full constructor.
        /// </summary>
        private string WindowStyle;
        private TabButton DisplayPage1Field;
        private TabButton DisplayPage2Field;
        private TabButton DisplayPage3Field;
        private Button CallControlField;
        private Button CallJournalField;
        private Button VoicemailSupportField;
        private Button PickupSupportField;
        private Button TMWSupportField;
        private Button AdHocConferenceField;
        private Button ScheduleConferenceField;
        private Button ConferenceListField;
        private Button AudioSchemaField;
        private Button VideoSchemaField;
        private Button RingTonesShemaField;
        private Button TeamShemaField;
        /// <summary>
        /// Plain bool flags are stored exactly as passed; they need no placeholder.
        /// </summary>
        private bool VersionInfoField;
        private bool NotificationInfoField;
        private Button NotificationInfoConnField;
        private Button NotificationInfoDisconnField;
        private Button NotificationInfoWarningField;
        private Button NotificationInfoErrorField;
        private Button NotificationInfoNoLicenseField;
        private bool SoftwareUpdateField;
        private bool OdcAutomaticStartupField;
        private bool DisplayButtonTextField;
        private bool IndicatorRotationField;
        private bool DisplayDevicesandOptions;
        private bool SelectPreferredDevice;
        private ComboboxEntry AddEditDevices;
        private ComboboxEntry NamedDevices;
        private ComboboxEntry AutoDeviceSeletion;
        private bool SelectRules;
        private ComboboxEntry AddEditRules;
        private ComboboxEntry DisableRules;
        private TextNotify CallJournalNotify;
        private TextNotify VoicemailNotify;

        /// <summary>
        /// Each overload returns its argument unchanged when it is not null and otherwise a fresh
        /// placeholder, so two defaulted fields never share an object. Example: a null
        /// PickupSupport argument becomes a Button with enable false and empty image, text and
        /// tooltip, so isPickupSupported returns false.
        /// </summary>
        private static Menu SetOrDefault(Menu value)
        {
            if (value != null)
            {
                return value;
            }
            // A Menu placeholder is marked with disable = true, the opposite sense of the enable
            // flag used by the other element types.
            return new Menu { disable = true, image = String.Empty, text = String.Empty };
        }

        private static TabButton SetOrDefault(TabButton value)
        {
            if (value != null)
            {
                return value;
            }
            return new TabButton { enable = false, tooltip = String.Empty };
        }

        private static Button SetOrDefault(Button value)
        {
            if (value != null)
            {
                return value;
            }
            return new Button { enable = false, image = String.Empty, text = String.Empty, tooltip = String.Empty };
        }

        private static ComboboxEntry SetOrDefault(ComboboxEntry value)
        {
            if (value != null)
            {
                return value;
            }
            return new ComboboxEntry { enable = false, text = String.Empty, tooltip = String.Empty };
        }

        private static TextNotify SetOrDefault(TextNotify value)
        {
            if (value != null)
            {
                return value;
            }
            return new TextNotify { enable = false, text = String.Empty };
        }

        /// <summary>
        /// Maps null to the empty string; any other string is returned as is.
        /// </summary>
        private static String SetOrDefault(String value)
        {
            if (value != null) {
                return value;
            }
            return String.Empty;
        }

        /// <summary>
        /// Leaves every field at its default: element references and strings null, flags false. The
        /// accessors that read enable rely on non-null fields, which only the full constructor
        /// guarantees.
        /// </summary>
        public DefaultConfigurationImpl()
        {
            
        }

        // use on ConfigurationManager constructor
        public DefaultConfigurationImpl(string version,
            Menu callMenu,
            Menu adHocConfMenu,
            Menu schedConfMenu,
            string titleMainWindow,
            string mainWindowIcon,
            string windowStyle,
            TabButton DisplayPage1,
            TabButton DisplayPage2,
            TabButton DisplayPage3,
            Button CallControl,
            Button CallJournal,
            Button VoicemailSupport,
            Button PickupSupport,
            Button TmwSupport,
            Button AdHocConference,
            Button ScheduleConference,
            Button ConferenceList,
            Button AudioSchema,
            Button VideoSchema,
            Button RingTonesSchema,
            Button TeamSchema,
            bool VersionInfo,
            bool NotificationInfo,
            Button NotificationInfoConn,
            Button NotificationInfoDisconn,
            Button NotificationInfoWarning,
            Button NotificationInfoError,
            Button NotificationInfoNoLicense,
            bool SoftwareUpdate,
            bool OdcAutomaticStartup,
            bool DisplayButtonText,
            bool IndicatorRotation,
            bool DisplayDevicesandOptions,
            bool SelectPreferredDevice,
            ComboboxEntry AddEditDevices,
            ComboboxEntry NamedDevices,
            ComboboxEntry AutoDeviceSeletion,
            bool SelectRules,
            ComboboxEntry AddEditRules,
            ComboboxEntry DisableRules,
            TextNotify CallJournalNotify,
            TextNotify VoicemailNotify)
        {
            // The parameter order must match ConfigurationManager's two call sites exactly. Many
            // neighbouring parameters share a type, so a swapped pair would still compile and
            // would mix up settings. The version is stored as given and may be null.
            versionField = version;

            this.CallMenu = SetOrDefault(callMenu);
            this.AdHocConfMenu = SetOrDefault(adHocConfMenu);
            this.SchedConfMenu = SetOrDefault(schedConfMenu);
            this.TitleMainWindow = titleMainWindow;
            this.MainWindowIcon = mainWindowIcon;
            // A null style becomes "0", the same value writeConfiguration writes, so a missing
            // style and a freshly written file give the same result.
            if(windowStyle == null) { windowStyle = "0"; }
            this.WindowStyle = windowStyle;

            // Tab pages get TabButton placeholders with enable false and an empty tooltip.
            this.DisplayPage1Field = SetOrDefault(DisplayPage1);
            this.DisplayPage2Field = SetOrDefault(DisplayPage2);
            this.DisplayPage3Field = SetOrDefault(DisplayPage3);
            // CallControl is defaulted like the other buttons but is exposed only through
            // getCallControl, with no is... accessor.
            this.CallControlField = SetOrDefault(CallControl);
            this.CallJournalField = SetOrDefault(CallJournal);
            this.VoicemailSupportField = SetOrDefault(VoicemailSupport);
            this.PickupSupportField = SetOrDefault(PickupSupport);
            this.TMWSupportField = SetOrDefault(TmwSupport);
            this.AdHocConferenceField = SetOrDefault(AdHocConference);
            this.ScheduleConferenceField = SetOrDefault(ScheduleConference);
            this.ConferenceListField = SetOrDefault(ConferenceList);
            this.AudioSchemaField = SetOrDefault(AudioSchema);
            this.VideoSchemaField = SetOrDefault(VideoSchema);
            this.RingTonesShemaField = SetOrDefault(RingTonesSchema);
            this.TeamShemaField = SetOrDefault(TeamSchema);

            this.VersionInfoField = VersionInfo;
            this.NotificationInfoField = NotificationInfo;
            this.NotificationInfoConnField = SetOrDefault(NotificationInfoConn);
            this.NotificationInfoDisconnField = SetOrDefault(NotificationInfoDisconn);
            this.NotificationInfoWarningField = SetOrDefault(NotificationInfoWarning);
            this.NotificationInfoErrorField = SetOrDefault(NotificationInfoError);
            this.NotificationInfoNoLicenseField = SetOrDefault(NotificationInfoNoLicense);

            this.SoftwareUpdateField = SoftwareUpdate;
            this.OdcAutomaticStartupField = OdcAutomaticStartup;
            this.DisplayButtonTextField = DisplayButtonText;
            this.IndicatorRotationField = IndicatorRotation;
            // From here on, several parameters share their field's name. The this. prefix is what
            // makes each assignment target the field rather than the parameter.
            this.DisplayDevicesandOptions = DisplayDevicesandOptions;
            this.SelectPreferredDevice = SelectPreferredDevice;
            this.AddEditDevices = SetOrDefault(AddEditDevices);
            this.NamedDevices = SetOrDefault(NamedDevices);
            this.AutoDeviceSeletion = SetOrDefault(AutoDeviceSeletion);
            this.SelectRules = SelectRules;
            this.AddEditRules = SetOrDefault(AddEditRules);
            this.DisableRules = SetOrDefault(DisableRules);
            this.CallJournalNotify = SetOrDefault(CallJournalNotify);
            this.VoicemailNotify = SetOrDefault(VoicemailNotify);
        }

        // Methods of interface IConfiguration
        public string getVersion()
        {
            return versionField;
        }

        public string getTitleMainWindow()
        {
            return TitleMainWindow;
        }

        public Menu getCallMenu()
        {
            return CallMenu;
        }

        public Menu getAdHocConfMenu()
        {
            return AdHocConfMenu;
        }

        public Menu getSchedConfMenu()
        {
            return SchedConfMenu;
        }

        public string getMainWindowIcon()
        {
            return MainWindowIcon;
        }

        public string getWindowStyle()
        {
            return WindowStyle;
        }

        /// <summary>
        /// One of the three values writeConfiguration copies into the file.
        /// </summary>
        public bool isAutomaticStartup()
        {
            return OdcAutomaticStartupField;
        }

        public bool isVoicemailSupported()
        {
            // Reads enable on the stored Button, which the full constructor guarantees is not
            // null.
            return VoicemailSupportField.enable;
        }

        public Button getVoicemail()
        {
            return VoicemailSupportField;
        }

        public bool isPickupSupported()
        {
            return PickupSupportField.enable;
        }

        public Button getPickup()
        {
            return PickupSupportField;
        }

        public bool isTMWSupported()
        {
            return TMWSupportField.enable;
        }

        public Button getTmw()
        {
            return TMWSupportField;
        }

        /// <summary>
        /// Also copied into the file by writeConfiguration.
        /// </summary>
        public bool shouldDisplayButtonText()
        {
            return DisplayButtonTextField;
        }

        /// <summary>
        /// Also copied into the file by writeConfiguration.
        /// </summary>
        public bool shouldIndicatorRotate()
        {
            return IndicatorRotationField;
        }

        /// <summary>
        /// Returns the same value as isSoftwareUpdateSupported.
        /// </summary>
        public bool isSoftwareUpdateActive()
        {
            return SoftwareUpdateField;
        }


        //GeneralOptions
        public void setVersion(string newVersion)
        {
            // Changes only this object; writeConfiguration does not copy the version into the
            // file.
            this.versionField = newVersion;
        }

        public void setAutomaticStartup(bool newStartupState)
        {
            // Saved by writeConfiguration, which reads it back through isAutomaticStartup.
            this.OdcAutomaticStartupField = newStartupState;
        }

        public void setIndicatorRotate(bool newIndicatorRotateState)
        {
            this.IndicatorRotationField = newIndicatorRotateState;
        }
        /// <summary>
        /// Sets the flag read by both isSoftwareUpdateActive and isSoftwareUpdateSupported.
        /// writeConfiguration saves that entry as true whatever this holds, so the value lasts only
        /// in memory.
        /// </summary>
        public void setSoftwareUpdate(bool newSoftphoneToolbarState)
        {
            this.SoftwareUpdateField = newSoftphoneToolbarState;
        }


        //MenuOptions

        public TabButton getDisplayPage1()
        {
            return DisplayPage1Field;
        }

        public TabButton getDisplayPage2()
        {
            return DisplayPage2Field;
        }

        public TabButton getDisplayPage3()
        {
            return DisplayPage3Field;
        }

        public Button getCallControl()
        {
            return CallControlField;
        }

        /// <summary>
        /// Changes enable on the stored Button object itself. When that object came from
        /// ConfigurationManager's deserialized data, the data sees the change too.
        /// isVoicemailSupported, getVoicemail and getVoiceMail all reflect it at once, yet
        /// writeConfiguration still writes its own default button.
        /// </summary>
        public void setVoiceMailSupported(bool newVoicemailSupportState)
        {
            this.VoicemailSupportField.enable = newVoicemailSupportState;
        }

        /// <summary>
        /// Returns the same object as getVoicemail.
        /// </summary>
        public Button getVoiceMail()
        {
            return VoicemailSupportField;
        }

        /// <summary>
        /// Gives the same answer as isPickupSupported.
        /// </summary>
        public bool isPickupEnabledField()
        {
            return (this.PickupSupportField.enable);
        }

        /// <summary>
        /// Returns the same object as getTmw.
        /// </summary>
        public Button getTMW()
        {
            return TMWSupportField;
        }

        /// <summary>
        /// Gives the same answer as isTMWSupported.
        /// </summary>
        public bool isTMWEnabledField()
        {
            return (this.TMWSupportField.enable);
        }

        /// <summary>
        /// Saved by writeConfiguration, which reads it back through shouldDisplayButtonText.
        /// </summary>
        public void setDisplayButtonText(bool newDisplayButtonState)
        {
            this.DisplayButtonTextField = newDisplayButtonState;
        }

        /// <summary>
        /// Reads enable of the object that getCallJournal returns.
        /// </summary>
        public bool isCallJournalField()
        {
            return (this.CallJournalField.enable);
        }

        public Button getCallJournal()
        {
            return CallJournalField;
        }

        /// <summary>
        /// Each is...Supported method reads enable on the Button its get... sibling returns. A
        /// defaulted Button gives false.
        /// </summary>
        public bool isAdHocConferenceSupported()
        {
            return (this.AdHocConferenceField.enable);
        }

        public Button getAdHocConference()
        {
            return AdHocConferenceField;
        }

        public bool isScheduleConferenceSupported()
        {
            return (this.ScheduleConferenceField.enable);
        }

        public Button getScheduleConference()
        {
            return ScheduleConferenceField;
        }

        public bool isConferenceListSupported()
        {
            return (this.ConferenceListField.enable);
        }

        public Button getConferenceList()
        {
            return ConferenceListField;
        }

        public bool isAudioSchemaSupported()
        {
            return (this.AudioSchemaField.enable);
        }

        public Button getAudioSchema()
        {
            return AudioSchemaField;
        }

        public bool isVideoSchemaSupported()
        {
            return (this.VideoSchemaField.enable);
        }

        public Button getVideoSchema()
        {
            return VideoSchemaField;
        }

        public bool isRingTonesSchemaSupported()
        {
            return (this.RingTonesShemaField.enable);
        }

        public Button getRingTonesSchema()
        {
            return RingTonesShemaField;
        }

        public Button getTeamSchema()
        {
            return TeamShemaField;
        }

        public bool isTeamSchemaSupported()
        {
            return (this.TeamShemaField.enable);
        }

        //GeneralInfo
        public bool shouldDisplayVersionInfo()
        {
            // A plain flag, not backed by a Button object.
            return (this.VersionInfoField);
        }

        public bool isNotificationInfoSupported()
        {
            return (this.NotificationInfoField);
        }

        /// <summary>
        /// Returns the same value as isNotificationInfoSupported.
        /// </summary>
        public bool getNoticationInfo()
        {
            return NotificationInfoField;
        }

        /// <summary>
        /// The notification Buttons have no is... accessor; callers read enable from the returned
        /// object.
        /// </summary>
        public Button getNoticationInfoConn()
        {
            return NotificationInfoConnField;
        }

        public Button getNoticationInfoDisconn()
        {
            return NotificationInfoDisconnField;
        }

        public Button getNoticationInfoWarning()
        {
            return NotificationInfoWarningField;
        }

        public Button getNoticationInfoError()
        {
            return NotificationInfoErrorField;
        }

        public Button getNoticationInfoNoLicense()
        {
            return NotificationInfoNoLicenseField;
        }

        public bool isSoftwareUpdateSupported()
        {
            return (this.SoftwareUpdateField);
        }
        //FieldInfo

        public bool isDisplayDevicesandOptions()
        {
            // Plain flags stored as given, unlike the ComboboxEntry fields read below.
            return DisplayDevicesandOptions;
        }

        public bool isSelectPreferredDevice()
        {
            return SelectPreferredDevice;
        }

        public bool isAddEditDevices()
        {
            // Constructor placeholders have enable false, so a null entry reads as disabled.
            return AddEditDevices.enable;
        }

        public ComboboxEntry getAddEditDevices()
        {
            return AddEditDevices;
        }

        public bool isNamedDevices()
        {
            return NamedDevices.enable;
        }

        public ComboboxEntry getNamedDevices()
        {
            return NamedDevices;
        }

        public bool isAutoDeviceSeletion()
        {
            return AutoDeviceSeletion.enable;
        }

        /// <summary>
        /// Returns the same field that isAutoDeviceSeletion reads.
        /// </summary>
        public ComboboxEntry getAutoDevice()
        {
            return AutoDeviceSeletion;
        }

        public bool isSelectRules()
        {
            return SelectRules;
        }

        public bool isAddEditRules()
        {
            return AddEditRules.enable;
        }

        public ComboboxEntry getAddEditRules()
        {
            return AddEditRules;
        }

        public bool isDisableRules()
        {
            return DisableRules.enable;
        }

        public ComboboxEntry getDisableRules()
        {
            return DisableRules;
        }

        public bool isCallJournalNotify()
        {
            // TextNotify placeholders also default to enable false, so a missing notify entry
            // reads as off.
            return CallJournalNotify.enable;
        }

        public TextNotify getCallJournalNotify()
        {
            return CallJournalNotify;
        }

        public bool isVoicemailNotify()
        {
            return VoicemailNotify.enable;
        }

        public TextNotify getVoicemailNotify()
        {
            return VoicemailNotify;
        }
    }
}
