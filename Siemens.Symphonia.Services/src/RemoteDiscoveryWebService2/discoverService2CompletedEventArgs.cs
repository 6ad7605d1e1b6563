namespace Siemens.Symphonia.Services.RemoteDiscoveryWebService2 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class discoverService2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal discoverService2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ServiceConnectorURI2[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ServiceConnectorURI2[])(this.results[0]));
            }
        }
    }
}
