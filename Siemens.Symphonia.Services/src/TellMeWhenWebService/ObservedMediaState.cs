namespace Siemens.Symphonia.Services.TellMeWhenWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/tmw/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ObservedMediaState {
        
        private int observedMediaTypeField;

        private int observedMediaStateField;

        public int observedMediaType {
            get {
                return this.observedMediaTypeField;
            }
            set {
                this.observedMediaTypeField = value;
            }
        }

        public int observedMediaState {
            get {
                return this.observedMediaStateField;
            }
            set {
                this.observedMediaStateField = value;
            }
        }
    }
}
