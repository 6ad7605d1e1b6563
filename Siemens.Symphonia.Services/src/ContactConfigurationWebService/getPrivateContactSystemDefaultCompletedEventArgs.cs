namespace Siemens.Symphonia.Services.ContactConfigurationWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getPrivateContactSystemDefaultCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getPrivateContactSystemDefaultCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public PrivateContactDirectoryConnectorDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((PrivateContactDirectoryConnectorDTO[])(this.results[0]));
            }
        }
    }
}
