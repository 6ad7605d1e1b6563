#pragma warning disable 1591

namespace olkContactCardLibrary {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/contactList.xsd")]
    [global::System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/contactList.xsd", IsNullable=false)]
    public partial class ContactCardList {
        
        private ContactCardType[] contactField;
        
        [global::System.Xml.Serialization.XmlElementAttribute("Contact")]
        public ContactCardType[] Contact {
            get {
                return this.contactField;
            }
            set {
                this.contactField = value;
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/contactList.xsd")]
    public partial class ContactCardType {
        
        private string nameField;
        
        private string userIDField;
        
        private string uRIField;
        
        private string primaryemailField;
        
        private string presencestatusField;
        
        private string presencecustomlocationField;
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string URI {
            get {
                return this.uRIField;
            }
            set {
                this.uRIField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string primaryemail {
            get {
                return this.primaryemailField;
            }
            set {
                this.primaryemailField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string presencestatus {
            get {
                return this.presencestatusField;
            }
            set {
                this.presencestatusField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string presencecustomlocation {
            get {
                return this.presencecustomlocationField;
            }
            set {
                this.presencecustomlocationField = value;
            }
        }
    }
}

#pragma warning restore 1591
