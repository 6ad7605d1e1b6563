namespace Siemens.Symphonia.Services.ContactConfigurationWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ContactserviceConfiguration_Binding", Namespace="http://symphonia.siemens.com/contactserviceconfiguration/generated/interf")]
    public class ContactserviceConfiguration_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback setPrivateContactSystemDefaultOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPrivateContactSystemDefaultOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public ContactserviceConfiguration_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_ContactConfigurationWebService_ContactserviceConfiguration_Service;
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
        
        public event setPrivateContactSystemDefaultCompletedEventHandler setPrivateContactSystemDefaultCompleted;
        
        public event getPrivateContactSystemDefaultCompletedEventHandler getPrivateContactSystemDefaultCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/contactserviceconfiguration/generated/interf", ResponseNamespace="http://symphonia.siemens.com/contactserviceconfiguration/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetPrivateContactSystemDefaultReply")]
        public SetPrivateContactSystemDefaultReply setPrivateContactSystemDefault(SetPrivateContactSystemDefaultRequest SetPrivateContactSystemDefaultRequest) {
            object[] results = this.Invoke("setPrivateContactSystemDefault", new object[] {
                        SetPrivateContactSystemDefaultRequest});
            return ((SetPrivateContactSystemDefaultReply)(results[0]));
        }
        
        public void setPrivateContactSystemDefaultAsync(SetPrivateContactSystemDefaultRequest SetPrivateContactSystemDefaultRequest) {
            this.setPrivateContactSystemDefaultAsync(SetPrivateContactSystemDefaultRequest, null);
        }
        
        public void setPrivateContactSystemDefaultAsync(SetPrivateContactSystemDefaultRequest SetPrivateContactSystemDefaultRequest, object userState) {
            if ((this.setPrivateContactSystemDefaultOperationCompleted == null)) {
                this.setPrivateContactSystemDefaultOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetPrivateContactSystemDefaultOperationCompleted);
            }
            this.InvokeAsync("setPrivateContactSystemDefault", new object[] {
                        SetPrivateContactSystemDefaultRequest}, this.setPrivateContactSystemDefaultOperationCompleted, userState);
        }
        
        private void OnsetPrivateContactSystemDefaultOperationCompleted(object arg) {
            if ((this.setPrivateContactSystemDefaultCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setPrivateContactSystemDefaultCompleted(this, new setPrivateContactSystemDefaultCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/contactserviceconfiguration/generated/interf", ResponseNamespace="http://symphonia.siemens.com/contactserviceconfiguration/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetPrivateContactSystemDefaultReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public PrivateContactDirectoryConnectorDTO[] getPrivateContactSystemDefault(GetPrivateContactSystemDefaultRequest GetPrivateContactSystemDefaultRequest) {
            object[] results = this.Invoke("getPrivateContactSystemDefault", new object[] {
                        GetPrivateContactSystemDefaultRequest});
            return ((PrivateContactDirectoryConnectorDTO[])(results[0]));
        }
        
        public void getPrivateContactSystemDefaultAsync(GetPrivateContactSystemDefaultRequest GetPrivateContactSystemDefaultRequest) {
            this.getPrivateContactSystemDefaultAsync(GetPrivateContactSystemDefaultRequest, null);
        }
        
        public void getPrivateContactSystemDefaultAsync(GetPrivateContactSystemDefaultRequest GetPrivateContactSystemDefaultRequest, object userState) {
            if ((this.getPrivateContactSystemDefaultOperationCompleted == null)) {
                this.getPrivateContactSystemDefaultOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPrivateContactSystemDefaultOperationCompleted);
            }
            this.InvokeAsync("getPrivateContactSystemDefault", new object[] {
                        GetPrivateContactSystemDefaultRequest}, this.getPrivateContactSystemDefaultOperationCompleted, userState);
        }
        
        private void OngetPrivateContactSystemDefaultOperationCompleted(object arg) {
            if ((this.getPrivateContactSystemDefaultCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPrivateContactSystemDefaultCompleted(this, new getPrivateContactSystemDefaultCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/contactserviceconfiguration/generated/interf", ResponseNamespace="http://symphonia.siemens.com/contactserviceconfiguration/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetRegisteredGlobalDirectoryConnectorsReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public GlobalContactDirectoryConnectorDTO[] getRegisteredGlobalDirectoryConnectors(GetRegisteredGlobalDirectoryConnectorsRequest GetRegisteredGlobalDirectoryConnectorsRequest) {
            object[] results = this.Invoke("getRegisteredGlobalDirectoryConnectors", new object[] {
                        GetRegisteredGlobalDirectoryConnectorsRequest});
            return ((GlobalContactDirectoryConnectorDTO[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/contactserviceconfiguration/generated/interf", ResponseNamespace="http://symphonia.siemens.com/contactserviceconfiguration/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetGlobalContactSystemDefaultReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public GlobalContactDirectoryConnectorDTO[] getGlobalContactSystemDefault(GetGlobalContactSystemDefaultRequest GetGlobalContactSystemDefaultRequest) {
            object[] results = this.Invoke("getGlobalContactSystemDefault", new object[] {
                        GetGlobalContactSystemDefaultRequest});
            return ((GlobalContactDirectoryConnectorDTO[])(results[0]));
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
