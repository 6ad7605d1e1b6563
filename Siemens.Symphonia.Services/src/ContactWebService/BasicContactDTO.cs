namespace Siemens.Symphonia.Services.ContactWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/contactservice/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class BasicContactDTO {
        
        private Property[] decoratorSpecificPropertiesField;

        private string displayNameField;

        private EmailDTO[] emailListField;

        private FaxDTO[] faxListField;

        private ContactId idField;

        private string lastNameField;

        private PhoneDTO[] phoneListField;

        private SipDTO[] sipListField;

        private string symIdentityOfContactField;

        private string givenNameField;

        private string descriptionField;

        private PostalAddressDTO postalAddressField;

        private ContactId sourceIdField;

        private string symIdentityOfOwnerField;

        [System.Xml.Serialization.XmlElementAttribute("decoratorSpecificProperties")]
        public Property[] decoratorSpecificProperties {
            get {
                return this.decoratorSpecificPropertiesField;
            }
            set {
                this.decoratorSpecificPropertiesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("emailList")]
        public EmailDTO[] emailList {
            get {
                return this.emailListField;
            }
            set {
                this.emailListField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("faxList")]
        public FaxDTO[] faxList {
            get {
                return this.faxListField;
            }
            set {
                this.faxListField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ContactId id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("phoneList")]
        public PhoneDTO[] phoneList {
            get {
                return this.phoneListField;
            }
            set {
                this.phoneListField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("sipList")]
        public SipDTO[] sipList {
            get {
                return this.sipListField;
            }
            set {
                this.sipListField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string symIdentityOfContact {
            get {
                return this.symIdentityOfContactField;
            }
            set {
                this.symIdentityOfContactField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string givenName {
            get {
                return this.givenNameField;
            }
            set {
                this.givenNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PostalAddressDTO postalAddress {
            get {
                return this.postalAddressField;
            }
            set {
                this.postalAddressField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ContactId sourceId {
            get {
                return this.sourceIdField;
            }
            set {
                this.sourceIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string symIdentityOfOwner {
            get {
                return this.symIdentityOfOwnerField;
            }
            set {
                this.symIdentityOfOwnerField = value;
            }
        }
    }
}
