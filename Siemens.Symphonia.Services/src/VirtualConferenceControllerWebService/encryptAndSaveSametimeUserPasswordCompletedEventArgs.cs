namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class encryptAndSaveSametimeUserPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal encryptAndSaveSametimeUserPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public EncryptAndSaveSametimeUserPasswordReply Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((EncryptAndSaveSametimeUserPasswordReply)(this.results[0]));
            }
        }
    }
}
