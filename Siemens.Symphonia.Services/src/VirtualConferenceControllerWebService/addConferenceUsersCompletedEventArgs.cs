namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class addConferenceUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal addConferenceUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public AddConferenceUsersReply Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((AddConferenceUsersReply)(this.results[0]));
            }
        }
    }
}
