namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum Permission {
        
        Allow,
        
        Deny,
        
        Reject,
        
        PERMISSION_DENIED,
        
        PERMISSION_PENDING,
        
        PERMISSION_ALLOWED,
        
        PERMISSION_AUTOALLOWED
    }
}
