namespace Siemens.Symphonia.Services.PresenceTargetWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PresenceTarget_Binding", Namespace="http://symphonia.siemens.com/presencetarget/generated/interf")]
    public class PresenceTarget_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback getPresenceTargetTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback setPresenceTargetTableOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public PresenceTarget_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_PresenceTargetWebService_PresenceTarget_Service;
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
        
        public event getPresenceTargetTableCompletedEventHandler getPresenceTargetTableCompleted;
        
        public event setPresenceTargetTableCompletedEventHandler setPresenceTargetTableCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presencetarget/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presencetarget/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetPresenceTargetTableReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public PresenceTargetTableEntry[] getPresenceTargetTable(GetPresenceTargetTableRequest GetPresenceTargetTableRequest) {
            object[] results = this.Invoke("getPresenceTargetTable", new object[] {
                        GetPresenceTargetTableRequest});
            return ((PresenceTargetTableEntry[])(results[0]));
        }
        
        public void getPresenceTargetTableAsync(GetPresenceTargetTableRequest GetPresenceTargetTableRequest) {
            this.getPresenceTargetTableAsync(GetPresenceTargetTableRequest, null);
        }
        
        public void getPresenceTargetTableAsync(GetPresenceTargetTableRequest GetPresenceTargetTableRequest, object userState) {
            if ((this.getPresenceTargetTableOperationCompleted == null)) {
                this.getPresenceTargetTableOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPresenceTargetTableOperationCompleted);
            }
            this.InvokeAsync("getPresenceTargetTable", new object[] {
                        GetPresenceTargetTableRequest}, this.getPresenceTargetTableOperationCompleted, userState);
        }
        
        private void OngetPresenceTargetTableOperationCompleted(object arg) {
            if ((this.getPresenceTargetTableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPresenceTargetTableCompleted(this, new getPresenceTargetTableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presencetarget/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presencetarget/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetPresenceTargetTableReply")]
        public SetPresenceTargetTableReply setPresenceTargetTable(SetPresenceTableRequest SetPresenceTableRequest) {
            object[] results = this.Invoke("setPresenceTargetTable", new object[] {
                        SetPresenceTableRequest});
            return ((SetPresenceTargetTableReply)(results[0]));
        }
        
        public void setPresenceTargetTableAsync(SetPresenceTableRequest SetPresenceTableRequest) {
            this.setPresenceTargetTableAsync(SetPresenceTableRequest, null);
        }
        
        public void setPresenceTargetTableAsync(SetPresenceTableRequest SetPresenceTableRequest, object userState) {
            if ((this.setPresenceTargetTableOperationCompleted == null)) {
                this.setPresenceTargetTableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetPresenceTargetTableOperationCompleted);
            }
            this.InvokeAsync("setPresenceTargetTable", new object[] {
                        SetPresenceTableRequest}, this.setPresenceTargetTableOperationCompleted, userState);
        }
        
        private void OnsetPresenceTargetTableOperationCompleted(object arg) {
            if ((this.setPresenceTargetTableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setPresenceTargetTableCompleted(this, new setPresenceTargetTableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
