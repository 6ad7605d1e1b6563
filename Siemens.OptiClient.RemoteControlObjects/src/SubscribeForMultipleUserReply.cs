namespace Siemens.OptiClient.RemoteControlObjects
{
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace=@"http://www.siemens.example/Siemens.OptiClient.RemoteControlObjects")]
    public class SubscribeForMultipleUserReply : PresenceReply
    {
        private string[] subscribedPresentitiesField;

        [System.Xml.Serialization.XmlElementAttribute("subscribedPresentities")]
        public string[] subscribedPresentities
        {
            get
            {
                return this.subscribedPresentitiesField;
            }
            set
            {
                this.subscribedPresentitiesField = value;
            }
        }
    }
}
