namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ConferenceOccurence {
        
        private ConferenceRecurrenceType recurrenceTypeField;
        
        private Weekdays[] dayInWeekField;
        
        private long numberOfRecurrencesField;
        
        private string expireDateField;
        
        private int dayInMonthField;
        
        private int weekInMonthField;
        
        private int monthInYearField;
        
        private int dayInYearField;
        
        private int intervalField;
        
        public ConferenceRecurrenceType recurrenceType {
            get {
                return this.recurrenceTypeField;
            }
            set {
                this.recurrenceTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("dayInWeek")]
        public Weekdays[] dayInWeek {
            get {
                return this.dayInWeekField;
            }
            set {
                this.dayInWeekField = value;
            }
        }
        
        public long numberOfRecurrences {
            get {
                return this.numberOfRecurrencesField;
            }
            set {
                this.numberOfRecurrencesField = value;
            }
        }
        
        public string expireDate {
            get {
                return this.expireDateField;
            }
            set {
                this.expireDateField = value;
            }
        }
        
        public int dayInMonth {
            get {
                return this.dayInMonthField;
            }
            set {
                this.dayInMonthField = value;
            }
        }
        
        public int weekInMonth {
            get {
                return this.weekInMonthField;
            }
            set {
                this.weekInMonthField = value;
            }
        }
        
        public int monthInYear {
            get {
                return this.monthInYearField;
            }
            set {
                this.monthInYearField = value;
            }
        }
        
        public int dayInYear {
            get {
                return this.dayInYearField;
            }
            set {
                this.dayInYearField = value;
            }
        }
        
        public int interval {
            get {
                return this.intervalField;
            }
            set {
                this.intervalField = value;
            }
        }
    }
}
