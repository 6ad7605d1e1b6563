namespace Siemens.Symphonia.Services.ContactWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Contactservice_Binding", Namespace="http://symphonia.siemens.com/contactservice/generated/interf")]
    public class Contactservice_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback findContactByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback findContactByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback findContactByNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback findContactBySymUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback isGroupingAvailableOperationCompleted;
        
        private System.Threading.SendOrPostCallback isSharingAvailableOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public Contactservice_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_ContactWebService_Contactservice_Service;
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
        
        public event findContactByIdCompletedEventHandler findContactByIdCompleted;
        
        public event findContactByNameCompletedEventHandler findContactByNameCompleted;
        
        public event findContactByNumberCompletedEventHandler findContactByNumberCompleted;
        
        public event findContactBySymUserCompletedEventHandler findContactBySymUserCompleted;
        
        public event isGroupingAvailableCompletedEventHandler isGroupingAvailableCompleted;
        
        public event isSharingAvailableCompletedEventHandler isSharingAvailableCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/contactservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/contactservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FindContactByIdReply")]
        public FindContactByIdReply findContactById(FindContactByIdRequest FindContactByIdRequest) {
            object[] results = this.Invoke("findContactById", new object[] {
                        FindContactByIdRequest});
            return ((FindContactByIdReply)(results[0]));
        }
        
        public void findContactByIdAsync(FindContactByIdRequest FindContactByIdRequest) {
            this.findContactByIdAsync(FindContactByIdRequest, null);
        }
        
        public void findContactByIdAsync(FindContactByIdRequest FindContactByIdRequest, object userState) {
            if ((this.findContactByIdOperationCompleted == null)) {
                this.findContactByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindContactByIdOperationCompleted);
            }
            this.InvokeAsync("findContactById", new object[] {
                        FindContactByIdRequest}, this.findContactByIdOperationCompleted, userState);
        }
        
        private void OnfindContactByIdOperationCompleted(object arg) {
            if ((this.findContactByIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findContactByIdCompleted(this, new findContactByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/contactservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/contactservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FindContactByNameReply")]
        public FindContactByNameReply findContactByName(FindContactByNameRequest FindContactByNameRequest) {
            object[] results = this.Invoke("findContactByName", new object[] {
                        FindContactByNameRequest});
            return ((FindContactByNameReply)(results[0]));
        }
        
        public void findContactByNameAsync(FindContactByNameRequest FindContactByNameRequest) {
            this.findContactByNameAsync(FindContactByNameRequest, null);
        }
        
        public void findContactByNameAsync(FindContactByNameRequest FindContactByNameRequest, object userState) {
            if ((this.findContactByNameOperationCompleted == null)) {
                this.findContactByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindContactByNameOperationCompleted);
            }
            this.InvokeAsync("findContactByName", new object[] {
                        FindContactByNameRequest}, this.findContactByNameOperationCompleted, userState);
        }
        
        private void OnfindContactByNameOperationCompleted(object arg) {
            if ((this.findContactByNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findContactByNameCompleted(this, new findContactByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/contactservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/contactservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FindContactByNumberReply")]
        public FindContactByNumberReply findContactByNumber(FindContactByNumberRequest FindContactByNumberRequest) {
            object[] results = this.Invoke("findContactByNumber", new object[] {
                        FindContactByNumberRequest});
            return ((FindContactByNumberReply)(results[0]));
        }
        
        public void findContactByNumberAsync(FindContactByNumberRequest FindContactByNumberRequest) {
            this.findContactByNumberAsync(FindContactByNumberRequest, null);
        }
        
        public void findContactByNumberAsync(FindContactByNumberRequest FindContactByNumberRequest, object userState) {
            if ((this.findContactByNumberOperationCompleted == null)) {
                this.findContactByNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindContactByNumberOperationCompleted);
            }
            this.InvokeAsync("findContactByNumber", new object[] {
                        FindContactByNumberRequest}, this.findContactByNumberOperationCompleted, userState);
        }
        
        private void OnfindContactByNumberOperationCompleted(object arg) {
            if ((this.findContactByNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findContactByNumberCompleted(this, new findContactByNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/contactservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/contactservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FindContactBySymUserReply")]
        public FindContactBySymUserReply findContactBySymUser(FindContactBySymUserRequest FindContactBySymUserRequest) {
            object[] results = this.Invoke("findContactBySymUser", new object[] {
                        FindContactBySymUserRequest});
            return ((FindContactBySymUserReply)(results[0]));
        }
        
        public void findContactBySymUserAsync(FindContactBySymUserRequest FindContactBySymUserRequest) {
            this.findContactBySymUserAsync(FindContactBySymUserRequest, null);
        }
        
        public void findContactBySymUserAsync(FindContactBySymUserRequest FindContactBySymUserRequest, object userState) {
            if ((this.findContactBySymUserOperationCompleted == null)) {
                this.findContactBySymUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindContactBySymUserOperationCompleted);
            }
            this.InvokeAsync("findContactBySymUser", new object[] {
                        FindContactBySymUserRequest}, this.findContactBySymUserOperationCompleted, userState);
        }
        
        private void OnfindContactBySymUserOperationCompleted(object arg) {
            if ((this.findContactBySymUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findContactBySymUserCompleted(this, new findContactBySymUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/contactservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/contactservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FindContactByUpdateIdReply")]
        public FindContactByUpdateIdReply findContactByUpdateId(FindContactByUpdateIdRequest FindContactByUpdateIdRequest) {
            object[] results = this.Invoke("findContactByUpdateId", new object[] {
                        FindContactByUpdateIdRequest});
            return ((FindContactByUpdateIdReply)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/contactservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/contactservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FindContactByEMailAddressReply")]
        public FindContactByEMailAddressReply findContactByEMailAddress(FindContactByEMailAddressRequest FindContactByEMailAddressRequest) {
            object[] results = this.Invoke("findContactByEMailAddress", new object[] {
                        FindContactByEMailAddressRequest});
            return ((FindContactByEMailAddressReply)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/contactservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/contactservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsGroupingAvailableReply")]
        public IsGroupingAvailableReply isGroupingAvailable(IsGroupingAvailableRequest IsGroupingAvailableRequest) {
            object[] results = this.Invoke("isGroupingAvailable", new object[] {
                        IsGroupingAvailableRequest});
            return ((IsGroupingAvailableReply)(results[0]));
        }
        
        public void isGroupingAvailableAsync(IsGroupingAvailableRequest IsGroupingAvailableRequest) {
            this.isGroupingAvailableAsync(IsGroupingAvailableRequest, null);
        }
        
        public void isGroupingAvailableAsync(IsGroupingAvailableRequest IsGroupingAvailableRequest, object userState) {
            if ((this.isGroupingAvailableOperationCompleted == null)) {
                this.isGroupingAvailableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnisGroupingAvailableOperationCompleted);
            }
            this.InvokeAsync("isGroupingAvailable", new object[] {
                        IsGroupingAvailableRequest}, this.isGroupingAvailableOperationCompleted, userState);
        }
        
        private void OnisGroupingAvailableOperationCompleted(object arg) {
            if ((this.isGroupingAvailableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isGroupingAvailableCompleted(this, new isGroupingAvailableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/contactservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/contactservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsSharingAvailableReply")]
        public IsSharingAvailableReply isSharingAvailable(IsSharingAvailableRequest IsSharingAvailableRequest) {
            object[] results = this.Invoke("isSharingAvailable", new object[] {
                        IsSharingAvailableRequest});
            return ((IsSharingAvailableReply)(results[0]));
        }
        
        public void isSharingAvailableAsync(IsSharingAvailableRequest IsSharingAvailableRequest) {
            this.isSharingAvailableAsync(IsSharingAvailableRequest, null);
        }
        
        public void isSharingAvailableAsync(IsSharingAvailableRequest IsSharingAvailableRequest, object userState) {
            if ((this.isSharingAvailableOperationCompleted == null)) {
                this.isSharingAvailableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnisSharingAvailableOperationCompleted);
            }
            this.InvokeAsync("isSharingAvailable", new object[] {
                        IsSharingAvailableRequest}, this.isSharingAvailableOperationCompleted, userState);
        }
        
        private void OnisSharingAvailableOperationCompleted(object arg) {
            if ((this.isSharingAvailableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.isSharingAvailableCompleted(this, new isSharingAvailableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
