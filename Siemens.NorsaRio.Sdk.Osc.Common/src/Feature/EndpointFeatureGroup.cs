namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// The Endpoint features of the feature configuration, one attribute each; an attribute missing from
    /// the file means the feature is disabled.
    /// </summary>
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class EndpointFeatureGroup
    {

        private bool activateCallRecordField;

        private bool activateCameraField;

        private bool activateDoNotDisturbField;

        private bool activateMuteField;

        private bool activateSecondCallField;

        private bool activateSecondSetField;

        private bool activateSilenceField;

        private bool answerAndReleaseCallField;

        private bool changeAudioSettingsField;

        private bool directCallPickupField;

        private bool showExternalCommandBarButtonField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool activateCallRecord
        {
            get
            {
                return this.activateCallRecordField;
            }
            set
            {
                this.activateCallRecordField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool activateCamera
        {
            get
            {
                return this.activateCameraField;
            }
            set
            {
                this.activateCameraField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool activateDoNotDisturb
        {
            get
            {
                return this.activateDoNotDisturbField;
            }
            set
            {
                this.activateDoNotDisturbField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool activateMute
        {
            get
            {
                return this.activateMuteField;
            }
            set
            {
                this.activateMuteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool activateSecondCall
        {
            get
            {
                return this.activateSecondCallField;
            }
            set
            {
                this.activateSecondCallField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool activateSecondSet
        {
            get
            {
                return this.activateSecondSetField;
            }
            set
            {
                this.activateSecondSetField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool activateSilence
        {
            get
            {
                return this.activateSilenceField;
            }
            set
            {
                this.activateSilenceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool answerAndReleaseCall
        {
            get
            {
                return this.answerAndReleaseCallField;
            }
            set
            {
                this.answerAndReleaseCallField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool changeAudioSettings
        {
            get
            {
                return this.changeAudioSettingsField;
            }
            set
            {
                this.changeAudioSettingsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool directCallPickup
        {
            get
            {
                return this.directCallPickupField;
            }
            set
            {
                this.directCallPickupField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showExternalCommandBarButton
        {
            get
            {
                return this.showExternalCommandBarButtonField;
            }
            set
            {
                this.showExternalCommandBarButtonField = value;
            }
        }

        public bool isActivateCallRecordEnabled()
        {
            return this.activateCallRecordField;
        }

        public bool isActivateCameraEnabled()
        {
            return this.activateCameraField;
        }

        public bool isActivateDoNotDisturbEnabled()
        {
            return this.activateDoNotDisturbField;
        }

        public bool isActivateMuteEnabled()
        {
            return this.activateMuteField;
        }

        public bool isActivateSecondCallEnabled()
        {
            return this.activateSecondCallField;
        }

        public bool isActivateSecondSetEnabled()
        {
            return this.activateSecondSetField;
        }

        public bool isActivateSilenceEnabled()
        {
            return this.activateSilenceField;
        }

        public bool isAnswerAndReleaseCallEnabled()
        {
            return this.answerAndReleaseCallField;
        }

        public bool isChangeAudioSettingsEnabled()
        {
            return this.changeAudioSettingsField;
        }

        public bool isDirectCallPickupEnabled()
        {
            return this.directCallPickupField;
        }

        public bool isshowExternalCommandBarButtonEnabled()
        {
            return this.showExternalCommandBarButtonField;
        }
    }
}
