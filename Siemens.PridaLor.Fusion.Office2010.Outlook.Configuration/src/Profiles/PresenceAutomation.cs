using System;
using System.Xml.Serialization;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles
{


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration." +
        "Profiles")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration." +
        "Profiles", IsNullable=false)]
    public class PresenceAutomation {
        
        private Profile[] profilesField;
        
        private RestoreState restoreStateField;
        
        private string[] ipAddressListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Profile[] Profiles {
            get {
                return this.profilesField;
            }
            set {
                this.profilesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RestoreState RestoreState {
            get {
                return this.restoreStateField;
            }
            set {
                this.restoreStateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("IpAddresses", IsNullable=false)]
        public string[] IpAddressList {
            get {
                return this.ipAddressListField;
            }
            set {
                this.ipAddressListField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration." +
        "Profiles")]
    public class Profile {
        
        private bool enabledField;
        
        private bool activatedField;
        
        private string nameField;
        
        private string descriptionField;
        
        private string targetField;
        
        private string targetIdField;
        
        private string userPresenceStateField;
        
        private string userPresenceStateIdField;
        
        private string statusTextField;
        
        private string locationField;
        
        private Trigger[] triggersField;
        
        /// <remarks/>
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        /// <remarks/>
        public bool Activated {
            get {
                return this.activatedField;
            }
            set {
                this.activatedField = value;
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string Target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TargetId {
            get {
                return this.targetIdField;
            }
            set {
                this.targetIdField = value;
            }
        }
        
        /// <remarks/>
        public string UserPresenceState {
            get {
                return this.userPresenceStateField;
            }
            set {
                this.userPresenceStateField = value;
            }
        }
        
        /// <remarks/>
        public string UserPresenceStateId {
            get {
                return this.userPresenceStateIdField;
            }
            set {
                this.userPresenceStateIdField = value;
            }
        }
        
        /// <remarks/>
        public string StatusText {
            get {
                return this.statusTextField;
            }
            set {
                this.statusTextField = value;
            }
        }
        
        /// <remarks/>
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        /// <remarks/>
        public Trigger[] Triggers {
            get {
                return this.triggersField;
            }
            set {
                this.triggersField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ScreenSaverActiveTrigger))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OutOfOfficeTrigger))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IpAddressChangeTrigger))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GroupwareBeforeStopTrigger))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GroupwareAfterStartTrigger))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CalendarEventTrigger))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration." +
        "Profiles")]
    public abstract class Trigger {
        
        private bool enabledField;
        
        private bool selectedField;
        
        /// <remarks/>
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        /// <remarks/>
        public bool Selected {
            get {
                return this.selectedField;
            }
            set {
                this.selectedField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration." +
        "Profiles")]
    public class RestoreState {
        
        private string profileNameField;
        
        private string targetField;
        
        private string targetIdField;
        
        private string userPresenceStateField;
        
        private string userPresenceStateIdField;
        
        private string statusTextField;
        
        private string locationField;
        
        /// <remarks/>
        public string ProfileName {
            get {
                return this.profileNameField;
            }
            set {
                this.profileNameField = value;
            }
        }
        
        /// <remarks/>
        public string Target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }
        
        /// <remarks/>
        public string TargetId {
            get {
                return this.targetIdField;
            }
            set {
                this.targetIdField = value;
            }
        }
        
        /// <remarks/>
        public string UserPresenceState {
            get {
                return this.userPresenceStateField;
            }
            set {
                this.userPresenceStateField = value;
            }
        }
        
        /// <remarks/>
        public string UserPresenceStateId {
            get {
                return this.userPresenceStateIdField;
            }
            set {
                this.userPresenceStateIdField = value;
            }
        }
        
        /// <remarks/>
        public string StatusText {
            get {
                return this.statusTextField;
            }
            set {
                this.statusTextField = value;
            }
        }
        
        /// <remarks/>
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration." +
        "Profiles")]
    public class ScreenSaverActiveTrigger : Trigger {
        
        private string delayTimeField;
        
        private bool restoreStateField;
        
        /// <remarks/>
        public string DelayTime {
            get {
                return this.delayTimeField;
            }
            set {
                this.delayTimeField = value;
            }
        }
        
        /// <remarks/>
        public bool RestoreState {
            get {
                return this.restoreStateField;
            }
            set {
                this.restoreStateField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration." +
        "Profiles")]
    public class OutOfOfficeTrigger : Trigger {
        
        private bool restoreStateField;
        
        /// <remarks/>
        public bool RestoreState {
            get {
                return this.restoreStateField;
            }
            set {
                this.restoreStateField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration." +
        "Profiles")]
    public class IpAddressChangeTrigger : Trigger {
        
        private string ipAddressField;
        
        /// <remarks/>
        public string IpAddress {
            get {
                return this.ipAddressField;
            }
            set {
                this.ipAddressField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration." +
        "Profiles")]
    public class GroupwareBeforeStopTrigger : Trigger {
    }
}
