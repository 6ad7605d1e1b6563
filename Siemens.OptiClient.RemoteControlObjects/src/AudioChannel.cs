namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public enum AudioChannel {
        
        CHANNEL_HANDSET,
        
        CHANNEL_HEADSET,
        
        CHANNEL_USB,
        
        CHANNEL_SIP,
        
        CHANNEL_HANDSFREE,
        
        CHANNEL_VIRTUAL,
        
        CHANNEL_SIP_ALT,
        
        VOLUME_HANDSET_IN,
        
        VOLUME_HANDSFREE_IN,
        
        VOLUME_HEADSET_IN,
        
        VOLUME_RINGER_IN,
        
        VOLUME_HANDSET_OUT,
        
        VOLUME_HANDSFREE_OUT,
        
        VOLUME_HEADSET_OUT
    }
}
