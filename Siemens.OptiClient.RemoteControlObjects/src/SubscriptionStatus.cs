namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum SubscriptionStatus {
        
        Subscribe,
        
        Block,
        
        Cancel,
        
        Unsubscribe,
        
        SUBSCRIPTION_STATUS_DENIED,
        
        SUBSCRIPTION_STATUS_PENDING,
        
        SUBSCRIPTION_STATUS_ALLOWED,
        
        SUBSCRIPTION_STATUS_AUTOALLOWED
    }
}
