namespace Siemens.Symphonia.Services.LicenseGrantingWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/licensegranting/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ExtendLicenseSessionReply {
        
        private LicenseValidityDescriptor licenseValidityDescriptorField;

        private string sessionIDField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public LicenseValidityDescriptor licenseValidityDescriptor {
            get {
                return this.licenseValidityDescriptorField;
            }
            set {
                this.licenseValidityDescriptorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
    }
}
