namespace Siemens.Symphonia.Services.UserWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/userservice/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class GetExternalIdentifiersReply {
        
        private ExternalIdentifierDTO[] externalIdentifiersField;

        [System.Xml.Serialization.XmlElementAttribute("externalIdentifiers")]
        public ExternalIdentifierDTO[] externalIdentifiers {
            get {
                return this.externalIdentifiersField;
            }
            set {
                this.externalIdentifiersField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ExternalIdentifierDTO[] result { get { return externalIdentifiers; } set { externalIdentifiers = value; } }
    }
}
