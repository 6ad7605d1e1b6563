namespace Siemens.Symphonia.Services.ConferencingWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.example/conferencing/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ConferenceUserDTO {
        
        private int[] changeMaskField;

        private string userIdField;

        private string displayNameField;

        private string invitationAddressField;

        private int roleField;

        private string localeField;

        private int typeField;

        private bool isInviteeField;

        private VoiceUserDTO voiceDataField;

        private WebUserDTO webDataField;

        private VideoUserDTO videoDataField;

        [System.Xml.Serialization.XmlElementAttribute("changeMask")]
        public int[] changeMask {
            get {
                return this.changeMaskField;
            }
            set {
                this.changeMaskField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string invitationAddress {
            get {
                return this.invitationAddressField;
            }
            set {
                this.invitationAddressField = value;
            }
        }

        public int role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string locale {
            get {
                return this.localeField;
            }
            set {
                this.localeField = value;
            }
        }

        public int type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        public bool isInvitee {
            get {
                return this.isInviteeField;
            }
            set {
                this.isInviteeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public VoiceUserDTO voiceData {
            get {
                return this.voiceDataField;
            }
            set {
                this.voiceDataField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public WebUserDTO webData {
            get {
                return this.webDataField;
            }
            set {
                this.webDataField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public VideoUserDTO videoData {
            get {
                return this.videoDataField;
            }
            set {
                this.videoDataField = value;
            }
        }
    }
}
