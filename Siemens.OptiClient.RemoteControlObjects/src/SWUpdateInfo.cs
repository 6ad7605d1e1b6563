namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class SWUpdateInfo {
        
        private UpdateMode modeField;
        
        private string siteField;
        
        private int intervallField;
        
        private string infoVersionField;
        
        public UpdateMode mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        public string site {
            get {
                return this.siteField;
            }
            set {
                this.siteField = value;
            }
        }
        
        public int intervall {
            get {
                return this.intervallField;
            }
            set {
                this.intervallField = value;
            }
        }
        
        public string infoVersion {
            get {
                return this.infoVersionField;
            }
            set {
                this.infoVersionField = value;
            }
        }
    }
}
