namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum CallCapability {
        
        NONE,
        
        CAN_ANSWER,
        
        CAN_MUTE,
        
        CAN_RECORD,
        
        CAN_RELEASE,
        
        CAN_TRANSMIT_VIDEO,
        
        CAN_ACTIVATE_SECOND_SET
    }
}
