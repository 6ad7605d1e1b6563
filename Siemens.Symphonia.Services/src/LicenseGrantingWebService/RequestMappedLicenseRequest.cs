namespace Siemens.Symphonia.Services.LicenseGrantingWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/licensegranting/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class RequestMappedLicenseRequest {
        
        private string licenseeIDField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string licenseeID {
            get {
                return this.licenseeIDField;
            }
            set {
                this.licenseeIDField = value;
            }
        }
    }
}
