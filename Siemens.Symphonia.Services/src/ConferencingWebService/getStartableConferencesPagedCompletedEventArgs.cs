namespace Siemens.Symphonia.Services.ConferencingWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getStartableConferencesPagedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getStartableConferencesPagedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GetStartableConferencesPagedReply Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetStartableConferencesPagedReply)(this.results[0]));
            }
        }
    }
}
