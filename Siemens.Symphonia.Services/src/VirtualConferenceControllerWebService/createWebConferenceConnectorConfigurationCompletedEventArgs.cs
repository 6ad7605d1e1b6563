namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class createWebConferenceConnectorConfigurationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal createWebConferenceConnectorConfigurationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public CreateWebConferenceConnectorConfigurationReply Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CreateWebConferenceConnectorConfigurationReply)(this.results[0]));
            }
        }
    }
}
