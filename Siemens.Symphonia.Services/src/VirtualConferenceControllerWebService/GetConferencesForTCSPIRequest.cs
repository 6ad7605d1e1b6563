namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class GetConferencesForTCSPIRequest {
        
        private int conferenceStateField;

        private string tcspiSrcIdField;

        private int vccTypeField;

        public int conferenceState {
            get {
                return this.conferenceStateField;
            }
            set {
                this.conferenceStateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tcspiSrcId {
            get {
                return this.tcspiSrcIdField;
            }
            set {
                this.tcspiSrcIdField = value;
            }
        }

        public int vccType {
            get {
                return this.vccTypeField;
            }
            set {
                this.vccTypeField = value;
            }
        }
    }
}
