namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class GetWebClientAddressReply : Reply {
        
        private string urlField;

        private string authIdField;

        private string hostUrlField;

        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }

        public string authId {
            get {
                return this.authIdField;
            }
            set {
                this.authIdField = value;
            }
        }

        public string hostUrl {
            get {
                return this.hostUrlField;
            }
            set {
                this.hostUrlField = value;
            }
        }
    }
}
