namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum AddressType {
        
        ADDRESS_TYPE_IM,
        
        USER,
        
        TELEPHONE,
        
        EMAIL,
        
        SIP_ADDRESS_TYPE
    }
}
