namespace Siemens.Symphonia.Services.RulesWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/rules/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class SetActiveRuleSetRCRequest {
        
        private RuleSetRefRC activeRuleSetRefField;

        private RulesUserRC userField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RuleSetRefRC activeRuleSetRef {
            get {
                return this.activeRuleSetRefField;
            }
            set {
                this.activeRuleSetRefField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RulesUserRC user {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
    }
}
