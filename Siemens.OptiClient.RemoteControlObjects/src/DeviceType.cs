namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum DeviceType {
        
        FIXED,
        
        WORKPOINT,
        
        MOBILE,
        
        OTHER,
        
        HOTELING,
        
        PUBLIC,
        
        NAMED_DEVICE_LIST,
        
        UNKNOWN
    }
}
