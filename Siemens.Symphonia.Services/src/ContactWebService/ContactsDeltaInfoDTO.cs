namespace Siemens.Symphonia.Services.ContactWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/contactservice/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ContactsDeltaInfoDTO {
        
        private BasicContactDTO[] deltaListField;

        [System.Xml.Serialization.XmlElementAttribute("deltaList")]
        public BasicContactDTO[] deltaList {
            get {
                return this.deltaListField;
            }
            set {
                this.deltaListField = value;
            }
        }
    }
}
