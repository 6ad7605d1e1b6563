namespace Siemens.Symphonia.Services.ConferencingWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.example/conferencing/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class VoiceUserDTO {
        
        private int[] changeMaskField;

        private string userIdField;

        private int stateField;

        private int failedReasonField;

        private string calloutAddressField;

        private bool isDialoutField;

        private bool isMutedField;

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

        public int state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }

        public int failedReason {
            get {
                return this.failedReasonField;
            }
            set {
                this.failedReasonField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string calloutAddress {
            get {
                return this.calloutAddressField;
            }
            set {
                this.calloutAddressField = value;
            }
        }

        public bool isDialout {
            get {
                return this.isDialoutField;
            }
            set {
                this.isDialoutField = value;
            }
        }

        public bool isMuted {
            get {
                return this.isMutedField;
            }
            set {
                this.isMutedField = value;
            }
        }
    }
}
