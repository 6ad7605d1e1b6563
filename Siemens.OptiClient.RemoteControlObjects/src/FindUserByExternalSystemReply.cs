namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class FindUserByExternalSystemReply : UserReply {
        
        private User[] usersField;

        private int indexField;

        private int countField;

        private int maxResultField;

        [System.Xml.Serialization.XmlElementAttribute("users")]
        public User[] users {
            get {
                return this.usersField;
            }
            set {
                this.usersField = value;
            }
        }

        public int index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }

        public int count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }

        public int maxResult {
            get {
                return this.maxResultField;
            }
            set {
                this.maxResultField = value;
            }
        }
    }
}
