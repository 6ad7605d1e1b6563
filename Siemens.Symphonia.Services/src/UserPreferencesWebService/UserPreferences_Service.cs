namespace Siemens.Symphonia.Services.UserPreferencesWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UserPreferences_Binding", Namespace="http://symphonia.siemens.com/userpreferences/generated/interf")]
    public class UserPreferences_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback deleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteScopeOperationCompleted;
        
        private System.Threading.SendOrPostCallback modifyOrCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback retrieveOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public UserPreferences_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_UserPreferencesWebService_UserPreferences_Service;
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
        
        public event deleteCompletedEventHandler deleteCompleted;
        
        public event deleteScopeCompletedEventHandler deleteScopeCompleted;
        
        public event modifyOrCreateCompletedEventHandler modifyOrCreateCompleted;
        
        public event retrieveCompletedEventHandler retrieveCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userpreferences/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userpreferences/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteReply")]
        public DeleteReply delete(DeleteRequest DeleteRequest) {
            object[] results = this.Invoke("delete", new object[] {
                        DeleteRequest});
            return ((DeleteReply)(results[0]));
        }
        
        public void deleteAsync(DeleteRequest DeleteRequest) {
            this.deleteAsync(DeleteRequest, null);
        }
        
        public void deleteAsync(DeleteRequest DeleteRequest, object userState) {
            if ((this.deleteOperationCompleted == null)) {
                this.deleteOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteOperationCompleted);
            }
            this.InvokeAsync("delete", new object[] {
                        DeleteRequest}, this.deleteOperationCompleted, userState);
        }
        
        private void OndeleteOperationCompleted(object arg) {
            if ((this.deleteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteCompleted(this, new deleteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userpreferences/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userpreferences/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteScopeReply")]
        public DeleteScopeReply deleteScope(DeleteScopeRequest DeleteScopeRequest) {
            object[] results = this.Invoke("deleteScope", new object[] {
                        DeleteScopeRequest});
            return ((DeleteScopeReply)(results[0]));
        }
        
        public void deleteScopeAsync(DeleteScopeRequest DeleteScopeRequest) {
            this.deleteScopeAsync(DeleteScopeRequest, null);
        }
        
        public void deleteScopeAsync(DeleteScopeRequest DeleteScopeRequest, object userState) {
            if ((this.deleteScopeOperationCompleted == null)) {
                this.deleteScopeOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteScopeOperationCompleted);
            }
            this.InvokeAsync("deleteScope", new object[] {
                        DeleteScopeRequest}, this.deleteScopeOperationCompleted, userState);
        }
        
        private void OndeleteScopeOperationCompleted(object arg) {
            if ((this.deleteScopeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteScopeCompleted(this, new deleteScopeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userpreferences/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userpreferences/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ModifyOrCreateReply")]
        public ModifyOrCreateReply modifyOrCreate(ModifyOrCreateRequest ModifyOrCreateRequest) {
            object[] results = this.Invoke("modifyOrCreate", new object[] {
                        ModifyOrCreateRequest});
            return ((ModifyOrCreateReply)(results[0]));
        }
        
        public void modifyOrCreateAsync(ModifyOrCreateRequest ModifyOrCreateRequest) {
            this.modifyOrCreateAsync(ModifyOrCreateRequest, null);
        }
        
        public void modifyOrCreateAsync(ModifyOrCreateRequest ModifyOrCreateRequest, object userState) {
            if ((this.modifyOrCreateOperationCompleted == null)) {
                this.modifyOrCreateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmodifyOrCreateOperationCompleted);
            }
            this.InvokeAsync("modifyOrCreate", new object[] {
                        ModifyOrCreateRequest}, this.modifyOrCreateOperationCompleted, userState);
        }
        
        private void OnmodifyOrCreateOperationCompleted(object arg) {
            if ((this.modifyOrCreateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.modifyOrCreateCompleted(this, new modifyOrCreateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userpreferences/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userpreferences/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RetrieveReply")]
        public RetrieveReply retrieve(RetrieveRequest RetrieveRequest) {
            object[] results = this.Invoke("retrieve", new object[] {
                        RetrieveRequest});
            return ((RetrieveReply)(results[0]));
        }
        
        public void retrieveAsync(RetrieveRequest RetrieveRequest) {
            this.retrieveAsync(RetrieveRequest, null);
        }
        
        public void retrieveAsync(RetrieveRequest RetrieveRequest, object userState) {
            if ((this.retrieveOperationCompleted == null)) {
                this.retrieveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnretrieveOperationCompleted);
            }
            this.InvokeAsync("retrieve", new object[] {
                        RetrieveRequest}, this.retrieveOperationCompleted, userState);
        }
        
        private void OnretrieveOperationCompleted(object arg) {
            if ((this.retrieveCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.retrieveCompleted(this, new retrieveCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
