namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class deleteWebConferenceUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal deleteWebConferenceUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public DeleteWebConferenceUserReply Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DeleteWebConferenceUserReply)(this.results[0]));
            }
        }
    }
}
