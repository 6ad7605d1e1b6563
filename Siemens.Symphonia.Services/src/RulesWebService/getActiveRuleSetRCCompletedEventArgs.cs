namespace Siemens.Symphonia.Services.RulesWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getActiveRuleSetRCCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getActiveRuleSetRCCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GetActiveRuleSetRCReply Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetActiveRuleSetRCReply)(this.results[0]));
            }
        }
    }
}
