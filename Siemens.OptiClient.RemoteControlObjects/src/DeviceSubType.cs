namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum DeviceSubType {
        
        USERDEFINED,
        
        AUTO_ANSWER,
        
        FORWARDED,
        
        LOCAL,
        
        PHONE,
        
        RECENT_FORWARDING,
        
        DECTAPP,
        
        UNIFIED,
        
        NONE
    }
}
