namespace Siemens.Symphonia.Services.PresenceWebService31 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class clearUserTimeZoneCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal clearUserTimeZoneCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ClearUserTimeZoneReply Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ClearUserTimeZoneReply)(this.results[0]));
            }
        }
    }
}
