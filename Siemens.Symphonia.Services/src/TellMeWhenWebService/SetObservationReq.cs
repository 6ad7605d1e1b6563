namespace Siemens.Symphonia.Services.TellMeWhenWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/tmw/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class SetObservationReq {
        
        private ObservationData observationDataField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ObservationData observationData {
            get {
                return this.observationDataField;
            }
            set {
                this.observationDataField = value;
            }
        }
    }
}
