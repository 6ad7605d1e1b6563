namespace Siemens.Symphonia.Services.AddressTranslatorWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AddressTranslator_Binding", Namespace="http://symphonia.siemens.com/bcom/addresstranslatorsvc/generated/interf")]
    public class AddressTranslator_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback convertLocalToNormalizedNumberOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public AddressTranslator_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_AddressTranslatorWebService_AddressTranslator_Service;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public SoapHeaderAuthentication SoapHeaderAuthenticationValue {
            get {
                return this.soapHeaderAuthenticationValueField;
            }
            set {
                this.soapHeaderAuthenticationValueField = value;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event convertLocalToNormalizedNumberCompletedEventHandler convertLocalToNormalizedNumberCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/bcom/addresstranslatorsvc/generated/interf", ResponseNamespace="http://symphonia.siemens.com/bcom/addresstranslatorsvc/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ConvertLocalToNormalizedNumberReply")]
        public ConvertLocalToNormalizedNumberReply convertLocalToNormalizedNumber(ConvertLocalToNormalizedNumberRequest ConvertLocalToNormalizedNumberRequest) {
            object[] results = this.Invoke("convertLocalToNormalizedNumber", new object[] {
                        ConvertLocalToNormalizedNumberRequest});
            return ((ConvertLocalToNormalizedNumberReply)(results[0]));
        }
        
        public void convertLocalToNormalizedNumberAsync(ConvertLocalToNormalizedNumberRequest ConvertLocalToNormalizedNumberRequest) {
            this.convertLocalToNormalizedNumberAsync(ConvertLocalToNormalizedNumberRequest, null);
        }
        
        public void convertLocalToNormalizedNumberAsync(ConvertLocalToNormalizedNumberRequest ConvertLocalToNormalizedNumberRequest, object userState) {
            if ((this.convertLocalToNormalizedNumberOperationCompleted == null)) {
                this.convertLocalToNormalizedNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnconvertLocalToNormalizedNumberOperationCompleted);
            }
            this.InvokeAsync("convertLocalToNormalizedNumber", new object[] {
                        ConvertLocalToNormalizedNumberRequest}, this.convertLocalToNormalizedNumberOperationCompleted, userState);
        }
        
        private void OnconvertLocalToNormalizedNumberOperationCompleted(object arg) {
            if ((this.convertLocalToNormalizedNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.convertLocalToNormalizedNumberCompleted(this, new convertLocalToNormalizedNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
