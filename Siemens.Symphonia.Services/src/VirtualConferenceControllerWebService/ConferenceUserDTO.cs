namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ConferenceUserDTO {
        
        private string displayNameField;

        private string userIdField;

        private string invitationAddressField;

        private string callOutAddressField;

        private string localeField;

        private string mutedByField;

        private string voiceConferencePINField;

        private string webConferenceURLField;

        private bool isDialInField;

        private bool isPermanentInviteeField;

        private string roleField;

        private int typeField;

        private int stateField;

        private int permissionField;

        private int vccTypeField;

        private int[] messageField;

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
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string callOutAddress {
            get {
                return this.callOutAddressField;
            }
            set {
                this.callOutAddressField = value;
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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string mutedBy {
            get {
                return this.mutedByField;
            }
            set {
                this.mutedByField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string voiceConferencePIN {
            get {
                return this.voiceConferencePINField;
            }
            set {
                this.voiceConferencePINField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string webConferenceURL {
            get {
                return this.webConferenceURLField;
            }
            set {
                this.webConferenceURLField = value;
            }
        }

        public bool isDialIn {
            get {
                return this.isDialInField;
            }
            set {
                this.isDialInField = value;
            }
        }

        public bool isPermanentInvitee {
            get {
                return this.isPermanentInviteeField;
            }
            set {
                this.isPermanentInviteeField = value;
            }
        }

        public string role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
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

        public int state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }

        public int permission {
            get {
                return this.permissionField;
            }
            set {
                this.permissionField = value;
            }
        }

        public int vccType {
            get {
                return this.vccTypeField;
            }
            set {
                this.vccTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("message")]
        public int[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }

        /// <summary>Whether the user takes part in the running conference (active) or in its template (passive).</summary>
        public enum EVCCType { vccTypePassive = 1, vccTypeActive = 2 }
    }
}
