namespace Siemens.Symphonia.Services.UserPreferencesWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/userpreferences/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class UserIdentityDTO {
        
        private string fullyQualifiedUserIdField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fullyQualifiedUserId {
            get {
                return this.fullyQualifiedUserIdField;
            }
            set {
                this.fullyQualifiedUserIdField = value;
            }
        }

        public string id { get; set; }
    }
}
