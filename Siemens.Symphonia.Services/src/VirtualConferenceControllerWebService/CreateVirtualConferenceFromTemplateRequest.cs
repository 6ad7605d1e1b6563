namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class CreateVirtualConferenceFromTemplateRequest {
        
        private string virtualConferenceIdField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string virtualConferenceId {
            get {
                return this.virtualConferenceIdField;
            }
            set {
                this.virtualConferenceIdField = value;
            }
        }
    }
}
