namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles
{
    /*-----------------------------------------------------------------------
     * Type: CalendarEventTrigger
     *
     * Description: type to represent a calendar event trigger for the presence state automation
     -----------------------------------------------------------------------*/
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.vendor.example/Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles")]
    public class CalendarEventTrigger : Trigger
    {
        //flags holding the state based on which the calendar event trigger will be fired
        private bool stateFreeField;

        private bool stateTentativeField;

        private bool stateBusyField;

        private bool stateOutOfOfficeField;

        //flag to control whether or not the state should be restored after the trigger phase
        private bool restoreStateField;

        public bool StateFree
        {
            get
            {
                return this.stateFreeField;
            }
            set
            {
                this.stateFreeField = value;
            }
        }

        public bool StateTentative
        {
            get
            {
                return this.stateTentativeField;
            }
            set
            {
                this.stateTentativeField = value;
            }
        }

        public bool StateBusy
        {
            get
            {
                return this.stateBusyField;
            }
            set
            {
                this.stateBusyField = value;
            }
        }

        public bool StateOutOfOffice
        {
            get
            {
                return this.stateOutOfOfficeField;
            }
            set
            {
                this.stateOutOfOfficeField = value;
            }
        }

        public bool RestoreState
        {
            get
            {
                return this.restoreStateField;
            }
            set
            {
                this.restoreStateField = value;
            }
        }
    }
}
