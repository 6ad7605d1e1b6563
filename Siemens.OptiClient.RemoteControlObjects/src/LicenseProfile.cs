namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class LicenseProfile {
        
        private bool adHocConferencingAllowedField;
        
        private bool meetMeConferenceAllowedField;
        
        private bool webConferenceAllowedField;
        
        private bool localCallRecordingAllowedField;
        
        private bool presenceAllowedField;
        
        private bool instantMessagingAllowedField;
        
        private bool rulesAllowedField;
        
        private bool chatHistoryAllowedField;
        
        private bool voicemailAllowedField;
        
        private bool voicemailNativeAllowedField;
        
        private bool videoAllowedField;
        
        private bool portalAllowedField;
        
        private bool baseAllowedField;
        
        private bool openConferenceAllowedField;
        
        public bool adHocConferencingAllowed {
            get {
                return this.adHocConferencingAllowedField;
            }
            set {
                this.adHocConferencingAllowedField = value;
            }
        }
        
        public bool meetMeConferenceAllowed {
            get {
                return this.meetMeConferenceAllowedField;
            }
            set {
                this.meetMeConferenceAllowedField = value;
            }
        }
        
        public bool webConferenceAllowed {
            get {
                return this.webConferenceAllowedField;
            }
            set {
                this.webConferenceAllowedField = value;
            }
        }
        
        public bool localCallRecordingAllowed {
            get {
                return this.localCallRecordingAllowedField;
            }
            set {
                this.localCallRecordingAllowedField = value;
            }
        }
        
        public bool presenceAllowed {
            get {
                return this.presenceAllowedField;
            }
            set {
                this.presenceAllowedField = value;
            }
        }
        
        public bool instantMessagingAllowed {
            get {
                return this.instantMessagingAllowedField;
            }
            set {
                this.instantMessagingAllowedField = value;
            }
        }
        
        public bool rulesAllowed {
            get {
                return this.rulesAllowedField;
            }
            set {
                this.rulesAllowedField = value;
            }
        }
        
        public bool chatHistoryAllowed {
            get {
                return this.chatHistoryAllowedField;
            }
            set {
                this.chatHistoryAllowedField = value;
            }
        }
        
        public bool voicemailAllowed {
            get {
                return this.voicemailAllowedField;
            }
            set {
                this.voicemailAllowedField = value;
            }
        }
        
        public bool voicemailNativeAllowed {
            get {
                return this.voicemailNativeAllowedField;
            }
            set {
                this.voicemailNativeAllowedField = value;
            }
        }
        
        public bool videoAllowed {
            get {
                return this.videoAllowedField;
            }
            set {
                this.videoAllowedField = value;
            }
        }
        
        public bool portalAllowed {
            get {
                return this.portalAllowedField;
            }
            set {
                this.portalAllowedField = value;
            }
        }
        
        public bool baseAllowed {
            get {
                return this.baseAllowedField;
            }
            set {
                this.baseAllowedField = value;
            }
        }
        
        public bool openConferenceAllowed {
            get {
                return this.openConferenceAllowedField;
            }
            set {
                this.openConferenceAllowedField = value;
            }
        }
    }
}
