namespace Siemens.Symphonia.Services.PresenceTargetWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getPresenceTargetTableCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getPresenceTargetTableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public PresenceTargetTableEntry[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((PresenceTargetTableEntry[])(this.results[0]));
            }
        }
    }
}
