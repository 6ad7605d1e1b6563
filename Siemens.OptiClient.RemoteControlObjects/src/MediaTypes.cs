namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum MediaTypes {
        
        MEDIA_TYPE_AUDIO,
        
        MEDIA_TYPE_VIDEO,
        
        MEDIA_TYPE_IM,
        
        MEDIA_TYPE_SCREEN
    }
}
