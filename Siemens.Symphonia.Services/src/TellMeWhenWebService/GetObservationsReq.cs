namespace Siemens.Symphonia.Services.TellMeWhenWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/tmw/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class GetObservationsReq {
        
        private ObservingUser observingUserField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ObservingUser observingUser {
            get {
                return this.observingUserField;
            }
            set {
                this.observingUserField = value;
            }
        }
    }
}
