namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum DeviceFeatureEnum {
        
        NONE,
        
        DO_NOT_DISTURB,
        
        NAME_DIALING,
        
        SECOND_CALL_WITHOUT_TONE,
        
        SECOND_CALL_WAITING,
        
        SILENCE,
        
        CAMERA,
        
        VIDEO_CALL
    }
}
