namespace Siemens.Symphonia.Services.AddressTranslatorWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class convertLocalToNormalizedNumberCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal convertLocalToNormalizedNumberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ConvertLocalToNormalizedNumberReply Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ConvertLocalToNormalizedNumberReply)(this.results[0]));
            }
        }
    }
}
