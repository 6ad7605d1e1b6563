namespace Siemens.Symphonia.Services.RemoteDiscoveryWebService2 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RemoteDiscovery_Binding", Namespace="http://symphonia.siemens.com/clientproxy2/generated/interf")]
    public class RemoteDiscovery_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback discoverService2OperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public RemoteDiscovery_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_RemoteDiscoveryWebService2_RemoteDiscovery_Service;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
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
        
        public event discoverService2CompletedEventHandler discoverService2Completed;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/clientproxy2/generated/interf", ResponseNamespace="http://symphonia.siemens.com/clientproxy2/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("DiscoverService2Reply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public ServiceConnectorURI2[] discoverService2(ServiceDiscoveryRequest2 ServiceDiscoveryRequest2) {
            object[] results = this.Invoke("discoverService2", new object[] {
                        ServiceDiscoveryRequest2});
            return ((ServiceConnectorURI2[])(results[0]));
        }
        
        public void discoverService2Async(ServiceDiscoveryRequest2 ServiceDiscoveryRequest2) {
            this.discoverService2Async(ServiceDiscoveryRequest2, null);
        }
        
        public void discoverService2Async(ServiceDiscoveryRequest2 ServiceDiscoveryRequest2, object userState) {
            if ((this.discoverService2OperationCompleted == null)) {
                this.discoverService2OperationCompleted = new System.Threading.SendOrPostCallback(this.OndiscoverService2OperationCompleted);
            }
            this.InvokeAsync("discoverService2", new object[] {
                        ServiceDiscoveryRequest2}, this.discoverService2OperationCompleted, userState);
        }
        
        private void OndiscoverService2OperationCompleted(object arg) {
            if ((this.discoverService2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.discoverService2Completed(this, new discoverService2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
