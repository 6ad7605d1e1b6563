namespace Siemens.Symphonia.Services.JournalFacadeWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class deleteJournalRecordsByFilterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal deleteJournalRecordsByFilterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public DeleteJournalRecordsByFilterReply Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DeleteJournalRecordsByFilterReply)(this.results[0]));
            }
        }
    }
}
