namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// The Presence features of the feature configuration, one attribute each; an attribute missing from
    /// the file means the feature is disabled.
    /// </summary>
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class PresenceFeatureGroup
    {

        private bool setLocationField;

        private bool setNoteField;

        private bool setPresenceStateField;

        private bool setTimeZoneField;

        private bool showAccessControlListWindowField;

        private bool showPresenceSettingsWindowField;

        private bool showProfilesField;

        private bool callCommandField;

        private bool callCommandTextField;

        private string callCommandTextValueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool setLocation
        {
            get
            {
                return this.setLocationField;
            }
            set
            {
                this.setLocationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool setNote
        {
            get
            {
                return this.setNoteField;
            }
            set
            {
                this.setNoteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool setPresenceState
        {
            get
            {
                return this.setPresenceStateField;
            }
            set
            {
                this.setPresenceStateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool setTimeZone
        {
            get
            {
                return this.setTimeZoneField;
            }
            set
            {
                this.setTimeZoneField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showAccessControlListWindow
        {
            get
            {
                return this.showAccessControlListWindowField;
            }
            set
            {
                this.showAccessControlListWindowField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showPresenceSettingsWindow
        {
            get
            {
                return this.showPresenceSettingsWindowField;
            }
            set
            {
                this.showPresenceSettingsWindowField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showProfiles
        {
            get
            {
                return this.showProfilesField;
            }
            set
            {
                this.showProfilesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool callCommand
        {
            get
            {
                return this.callCommandField;
            }
            set
            {
                this.callCommandField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool callCommandText
        {
            get
            {
                return this.callCommandTextField;
            }
            set
            {
                this.callCommandTextField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string callCommandTextValue
        {
            get
            {
                return this.callCommandTextValueField;
            }
            set
            {
                this.callCommandTextValueField = value;
            }
        }

        public bool isSetLocationEnabled()
        {
            return this.setLocationField;
        }

        public bool isSetNoteEnabled()
        {
            return this.setNoteField;
        }

        public bool isSetPresenceStateEnabled()
        {
            return this.setPresenceStateField;
        }

        public bool isSetTimeZoneEnable()
        {
            return this.setTimeZoneField;
        }

        public bool isShowAccessControlListWindowEnabled()
        {
            return this.showAccessControlListWindowField;
        }

        public bool isShowPresenceSettingsWindowEnabled()
        {
            return this.showPresenceSettingsWindowField;
        }

        public bool isShowProfilesEnabled()
        {
            return this.showProfilesField;
        }

        public bool isCallCommandEnabled()
        {
            return this.callCommandField;
        }

        public bool isCallCommandTextEnabled()
        {
            return this.callCommandTextField;
        }

        /// <summary>
        /// The customized text of the call command, or null.
        /// </summary>
        public string CallCommandTextValue()
        {
            return this.callCommandTextValueField;
        }
    }
}
