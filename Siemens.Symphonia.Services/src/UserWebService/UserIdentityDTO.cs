namespace Siemens.Symphonia.Services.UserWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/userservice/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class UserIdentityDTO {
        
        private string fullyQualifiedUserIdField;

        private string idField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fullyQualifiedUserId {
            get {
                return this.fullyQualifiedUserIdField;
            }
            set {
                this.fullyQualifiedUserIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
