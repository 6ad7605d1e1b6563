namespace Siemens.Symphonia.Services.RulesWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class setActiveRuleSetRCCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal setActiveRuleSetRCCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public SetActiveRuleSetRCReply Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SetActiveRuleSetRCReply)(this.results[0]));
            }
        }
    }
}
