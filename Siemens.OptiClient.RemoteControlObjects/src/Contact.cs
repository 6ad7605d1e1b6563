namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Contact {
        
        private ContactId idField;
        
        private string oscUserIdOfContactField;
        
        private string oscUserIdOfOwnerField;
        
        private string descriptionField;
        
        private string decoratorField;
        
        private Person personField;
        
        private PostalAddress postalAddressField;
        
        private PhoneAddress[] phoneListField;
        
        private FaxAddress[] faxListField;
        
        private SipAddress[] sipListField;
        
        private EmailAddress[] emailListField;
        
        private Property[] decoratorPropertiesField;
        
        public ContactId id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string oscUserIdOfContact {
            get {
                return this.oscUserIdOfContactField;
            }
            set {
                this.oscUserIdOfContactField = value;
            }
        }
        
        public string oscUserIdOfOwner {
            get {
                return this.oscUserIdOfOwnerField;
            }
            set {
                this.oscUserIdOfOwnerField = value;
            }
        }
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string decorator {
            get {
                return this.decoratorField;
            }
            set {
                this.decoratorField = value;
            }
        }
        
        public Person person {
            get {
                return this.personField;
            }
            set {
                this.personField = value;
            }
        }
        
        public PostalAddress postalAddress {
            get {
                return this.postalAddressField;
            }
            set {
                this.postalAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("phoneList")]
        public PhoneAddress[] phoneList {
            get {
                return this.phoneListField;
            }
            set {
                this.phoneListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("faxList")]
        public FaxAddress[] faxList {
            get {
                return this.faxListField;
            }
            set {
                this.faxListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("sipList")]
        public SipAddress[] sipList {
            get {
                return this.sipListField;
            }
            set {
                this.sipListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("emailList")]
        public EmailAddress[] emailList {
            get {
                return this.emailListField;
            }
            set {
                this.emailListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("decoratorProperties")]
        public Property[] decoratorProperties {
            get {
                return this.decoratorPropertiesField;
            }
            set {
                this.decoratorPropertiesField = value;
            }
        }
    }
}
