namespace Siemens.Symphonia.Services.ContactConfigurationWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class setPrivateContactSystemDefaultCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal setPrivateContactSystemDefaultCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public SetPrivateContactSystemDefaultReply Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SetPrivateContactSystemDefaultReply)(this.results[0]));
            }
        }
    }
}
