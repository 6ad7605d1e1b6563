namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class WebConferenceConnectorConfigurationDTO {

        public bool enabled { get; set; }
        public string name { get; set; }

        public int id { get; set; }
        public string fullyQualifiedHostName { get; set; }
        public string userName { get; set; }
        public string password { get; set; }
        public string version { get; set; }
        public int webConferenceConnectorType { get; set; }
    }
}
