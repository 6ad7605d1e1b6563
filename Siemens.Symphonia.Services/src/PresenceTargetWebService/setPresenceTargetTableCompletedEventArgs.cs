namespace Siemens.Symphonia.Services.PresenceTargetWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class setPresenceTargetTableCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal setPresenceTargetTableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public SetPresenceTargetTableReply Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SetPresenceTargetTableReply)(this.results[0]));
            }
        }
    }
}
