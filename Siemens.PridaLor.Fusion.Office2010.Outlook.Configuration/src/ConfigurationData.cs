namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration" +
        "")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration" +
        "", IsNullable=false)]
    public class ConfigurationData {
        
        private bool dlsSavedField;
        
        private string versionField;

        private string[] locationsField;
        
        private bool odcAutomaticStartupField;

        private bool ofoSubscribeToAllUsersForUserPresenceField;
        
        private bool voicemailSupportField;

        private bool voicemailPreviewField;
        
        private bool displayButtonTextField;
        
        private bool conferenceDialInField;
        
        private bool conferenceOpenConferenceField;
        
        private bool conferencePreventEmailField;
        
        private bool conferenceNameRecordingField;
        
        private bool indicatorRotationField;
        
        private bool softphoneToolbarField;
        
        private int maxItemsForAdHocConfContextMenuField;
        
        private bool displaySoftphoneToolbarButtonField;
        
        private bool dockModeField;
        
        private string lastWebClientPageField;
        
        private string dockPositionField;
        
        private string dockWidthField;
        
        private string dockSizeField;
        
        private string webCollaborationInvitationTextLanguageField;
        
        private bool webCollaborationGenerateInvitationEmailField;

        private bool odcSavedField;

        public ConfigurationData() {
            this.voicemailPreviewField = false;
            this.maxItemsForAdHocConfContextMenuField = ((int)(10));
            this.displaySoftphoneToolbarButtonField = true;
            this.dockModeField = false;
            this.lastWebClientPageField = "Home";
            this.dockPositionField = "right";
            this.dockWidthField = "300";
            this.dockSizeField = "0,0,0,0";
            this.webCollaborationInvitationTextLanguageField = "1033";
            this.webCollaborationGenerateInvitationEmailField = false;
        }

        /// <remarks/>
        public bool DlsSaved
        {
            get
            {
                return this.dlsSavedField;
            }
            set
            {
                this.dlsSavedField = value;
            }
        }

        /// <remarks/>
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Location", IsNullable=false)]
        public string[] Locations {
            get {
                return this.locationsField;
            }
            set {
                this.locationsField = value;
            }
        }
        
        /// <remarks/>
        public bool OdcAutomaticStartup {
            get {
                return this.odcAutomaticStartupField;
            }
            set {
                this.odcAutomaticStartupField = value;
            }
        }
        
        /// <remarks/>
        public bool OfoSubscribeToAllUsersForUserPresence {
            get {
                return this.ofoSubscribeToAllUsersForUserPresenceField;
            }
            set {
                this.ofoSubscribeToAllUsersForUserPresenceField = value;
            }
        }
        
        /// <remarks/>
        public bool VoicemailSupport {
            get {
                return this.voicemailSupportField;
            }
            set {
                this.voicemailSupportField = value;
            }
        }
        
        /// <remarks/>
        public bool VoicemailPreview {
            get {
                return this.voicemailPreviewField;
            }
            set {
                this.voicemailPreviewField = value;
            }
        }
        
        /// <remarks/>
        public bool DisplayButtonText {
            get {
                return this.displayButtonTextField;
            }
            set {
                this.displayButtonTextField = value;
            }
        }
        
        /// <remarks/>
        public bool ConferenceDialIn {
            get {
                return this.conferenceDialInField;
            }
            set {
                this.conferenceDialInField = value;
            }
        }
        
        /// <remarks/>
        public bool ConferenceOpenConference {
            get {
                return this.conferenceOpenConferenceField;
            }
            set {
                this.conferenceOpenConferenceField = value;
            }
        }
        
        /// <remarks/>
        public bool ConferencePreventEmail {
            get {
                return this.conferencePreventEmailField;
            }
            set {
                this.conferencePreventEmailField = value;
            }
        }
        
        /// <remarks/>
        public bool ConferenceNameRecording {
            get {
                return this.conferenceNameRecordingField;
            }
            set {
                this.conferenceNameRecordingField = value;
            }
        }
        
        /// <remarks/>
        public bool IndicatorRotation {
            get {
                return this.indicatorRotationField;
            }
            set {
                this.indicatorRotationField = value;
            }
        }
        
        /// <remarks/>
        public bool SoftphoneToolbar {
            get {
                return this.softphoneToolbarField;
            }
            set {
                this.softphoneToolbarField = value;
            }
        }
        
        /// <remarks/>
        public int maxItemsForAdHocConfContextMenu {
            get {
                return this.maxItemsForAdHocConfContextMenuField;
            }
            set {
                this.maxItemsForAdHocConfContextMenuField = value;
            }
        }
        
        /// <remarks/>
        public bool DisplaySoftphoneToolbarButton {
            get {
                return this.displaySoftphoneToolbarButtonField;
            }
            set {
                this.displaySoftphoneToolbarButtonField = value;
            }
        }
        
        /// <remarks/>
        public bool DockMode {
            get {
                return this.dockModeField;
            }
            set {
                this.dockModeField = value;
            }
        }
        
        /// <remarks/>
        public string LastWebClientPage {
            get {
                return this.lastWebClientPageField;
            }
            set {
                this.lastWebClientPageField = value;
            }
        }
        
        /// <remarks/>
        public string DockPosition {
            get {
                return this.dockPositionField;
            }
            set {
                this.dockPositionField = value;
            }
        }
        
        /// <remarks/>
        public string DockWidth {
            get {
                return this.dockWidthField;
            }
            set {
                this.dockWidthField = value;
            }
        }
        
        /// <remarks/>
        public string DockSize {
            get {
                return this.dockSizeField;
            }
            set {
                this.dockSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string WebCollaborationInvitationTextLanguage {
            get {
                return this.webCollaborationInvitationTextLanguageField;
            }
            set {
                this.webCollaborationInvitationTextLanguageField = value;
            }
        }
        
        /// <remarks/>
        public bool WebCollaborationGenerateInvitationEmail {
            get {
                return this.webCollaborationGenerateInvitationEmailField;
            }
            set {
                this.webCollaborationGenerateInvitationEmailField = value;
            }
        }

        /// <remarks/>
        public bool OdcSaved {
            get {
                return this.odcSavedField;
            }
            set {
                this.odcSavedField = value;
            }
        }
    }



}
