namespace Siemens.Symphonia.Services.AddressTranslationWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/addresstranslation/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ConvertAddressRequest {
        
        private string addressField;

        private string contextField;

        private int contexttypeField;

        private int modeField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string context {
            get {
                return this.contextField;
            }
            set {
                this.contextField = value;
            }
        }

        public int contexttype {
            get {
                return this.contexttypeField;
            }
            set {
                this.contexttypeField = value;
            }
        }

        public int mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
    }
}
