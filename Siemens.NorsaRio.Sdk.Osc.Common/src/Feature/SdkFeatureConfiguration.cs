namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{

    /// <summary>
    /// Root of PridaLorSdk.FeatureConfiguration.xml: one element per feature group and the
    /// application specific properties.
    /// </summary>
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common", IsNullable = false)]
    public partial class SdkFeatureConfiguration
    {

        private CallControlFeatureGroup callControlField;

        private ConferenceFeatureGroup conferenceField;

        private ContactFeatureGroup contactField;

        private EndpointFeatureGroup endpointField;

        private InstantMessagingFeatureGroup instantMessagingField;

        private JournalFeatureGroup journalField;

        private PearlFeatureGroup pearlField;

        private PresenceFeatureGroup presenceField;

        private RulesFeatureGroup rulesField;

        private TargetFeatureGroup targetField;

        private TellMeWhenFeatureGroup tellMeWhenField;

        private FeatureApplication[] applicationsField;

        /// <remarks/>
        public CallControlFeatureGroup callControl
        {
            get
            {
                return this.callControlField;
            }
            set
            {
                this.callControlField = value;
            }
        }

        /// <remarks/>
        public ConferenceFeatureGroup conference
        {
            get
            {
                return this.conferenceField;
            }
            set
            {
                this.conferenceField = value;
            }
        }

        /// <remarks/>
        public ContactFeatureGroup contact
        {
            get
            {
                return this.contactField;
            }
            set
            {
                this.contactField = value;
            }
        }

        /// <remarks/>
        public EndpointFeatureGroup endpoint
        {
            get
            {
                return this.endpointField;
            }
            set
            {
                this.endpointField = value;
            }
        }

        /// <remarks/>
        public InstantMessagingFeatureGroup instantMessaging
        {
            get
            {
                return this.instantMessagingField;
            }
            set
            {
                this.instantMessagingField = value;
            }
        }

        /// <remarks/>
        public JournalFeatureGroup journal
        {
            get
            {
                return this.journalField;
            }
            set
            {
                this.journalField = value;
            }
        }

        /// <remarks/>
        public PearlFeatureGroup pearl
        {
            get
            {
                return this.pearlField;
            }
            set
            {
                this.pearlField = value;
            }
        }

        /// <remarks/>
        public PresenceFeatureGroup presence
        {
            get
            {
                return this.presenceField;
            }
            set
            {
                this.presenceField = value;
            }
        }

        /// <remarks/>
        public RulesFeatureGroup rules
        {
            get
            {
                return this.rulesField;
            }
            set
            {
                this.rulesField = value;
            }
        }

        /// <remarks/>
        public TargetFeatureGroup target
        {
            get
            {
                return this.targetField;
            }
            set
            {
                this.targetField = value;
            }
        }

        /// <remarks/>
        public TellMeWhenFeatureGroup tellMeWhen
        {
            get
            {
                return this.tellMeWhenField;
            }
            set
            {
                this.tellMeWhenField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("application", IsNullable = false)]
        public FeatureApplication[] applications
        {
            get
            {
                return this.applicationsField;
            }
            set
            {
                this.applicationsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class FeatureApplication
    {

        private FeatureApplicationProperty[] propertyField;

        private string nameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("property")]
        public FeatureApplicationProperty[] property
        {
            get
            {
                return this.propertyField;
            }
            set
            {
                this.propertyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class FeatureApplicationProperty
    {

        private string idField;

        private string valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
