namespace Siemens.Symphonia.Services.DomainLicenseWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DomainSoapWrapper_Binding", Namespace="http://symphonia.siemens.com/domainsoapwrapper/generated/interf")]
    public class DomainSoapWrapper_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback findProfilesByUserOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public DomainSoapWrapper_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_DomainLicenseWebService_DomainSoapWrapper_Service;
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
        
        public event findProfilesByUserCompletedEventHandler findProfilesByUserCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/domainsoapwrapper/generated/interf", ResponseNamespace="http://symphonia.siemens.com/domainsoapwrapper/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("FindProfilesByUserReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public ProfileSoapDTO[] findProfilesByUser(FindProfilesByUserRequest FindProfilesByUserRequest) {
            object[] results = this.Invoke("findProfilesByUser", new object[] {
                        FindProfilesByUserRequest});
            return ((ProfileSoapDTO[])(results[0]));
        }
        
        public void findProfilesByUserAsync(FindProfilesByUserRequest FindProfilesByUserRequest) {
            this.findProfilesByUserAsync(FindProfilesByUserRequest, null);
        }
        
        public void findProfilesByUserAsync(FindProfilesByUserRequest FindProfilesByUserRequest, object userState) {
            if ((this.findProfilesByUserOperationCompleted == null)) {
                this.findProfilesByUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindProfilesByUserOperationCompleted);
            }
            this.InvokeAsync("findProfilesByUser", new object[] {
                        FindProfilesByUserRequest}, this.findProfilesByUserOperationCompleted, userState);
        }
        
        private void OnfindProfilesByUserOperationCompleted(object arg) {
            if ((this.findProfilesByUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findProfilesByUserCompleted(this, new findProfilesByUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
