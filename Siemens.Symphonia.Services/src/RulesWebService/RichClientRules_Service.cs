namespace Siemens.Symphonia.Services.RulesWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RichClientRules_Binding", Namespace="http://symphonia.siemens.com/rules/generated/interf")]
    public class RichClientRules_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback getActiveRuleSetRCOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllRuleSetsRCOperationCompleted;
        
        private System.Threading.SendOrPostCallback setActiveRuleSetRCOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public RichClientRules_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_RulesWebService_RichClientRules_Service;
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
        
        public event getActiveRuleSetRCCompletedEventHandler getActiveRuleSetRCCompleted;
        
        public event getAllRuleSetsRCCompletedEventHandler getAllRuleSetsRCCompleted;
        
        public event setActiveRuleSetRCCompletedEventHandler setActiveRuleSetRCCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/rules/generated/interf", ResponseNamespace="http://symphonia.siemens.com/rules/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetActiveRuleSetRCReply")]
        public GetActiveRuleSetRCReply getActiveRuleSetRC(GetActiveRuleSetRCRequest GetActiveRuleSetRCRequest) {
            object[] results = this.Invoke("getActiveRuleSetRC", new object[] {
                        GetActiveRuleSetRCRequest});
            return ((GetActiveRuleSetRCReply)(results[0]));
        }
        
        public void getActiveRuleSetRCAsync(GetActiveRuleSetRCRequest GetActiveRuleSetRCRequest) {
            this.getActiveRuleSetRCAsync(GetActiveRuleSetRCRequest, null);
        }
        
        public void getActiveRuleSetRCAsync(GetActiveRuleSetRCRequest GetActiveRuleSetRCRequest, object userState) {
            if ((this.getActiveRuleSetRCOperationCompleted == null)) {
                this.getActiveRuleSetRCOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetActiveRuleSetRCOperationCompleted);
            }
            this.InvokeAsync("getActiveRuleSetRC", new object[] {
                        GetActiveRuleSetRCRequest}, this.getActiveRuleSetRCOperationCompleted, userState);
        }
        
        private void OngetActiveRuleSetRCOperationCompleted(object arg) {
            if ((this.getActiveRuleSetRCCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getActiveRuleSetRCCompleted(this, new getActiveRuleSetRCCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/rules/generated/interf", ResponseNamespace="http://symphonia.siemens.com/rules/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetAllRuleSetsRCReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public RuleSetRefRC[] getAllRuleSetsRC(GetAllRuleSetsRCRequest GetAllRuleSetsRCRequest) {
            object[] results = this.Invoke("getAllRuleSetsRC", new object[] {
                        GetAllRuleSetsRCRequest});
            return ((RuleSetRefRC[])(results[0]));
        }
        
        public void getAllRuleSetsRCAsync(GetAllRuleSetsRCRequest GetAllRuleSetsRCRequest) {
            this.getAllRuleSetsRCAsync(GetAllRuleSetsRCRequest, null);
        }
        
        public void getAllRuleSetsRCAsync(GetAllRuleSetsRCRequest GetAllRuleSetsRCRequest, object userState) {
            if ((this.getAllRuleSetsRCOperationCompleted == null)) {
                this.getAllRuleSetsRCOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllRuleSetsRCOperationCompleted);
            }
            this.InvokeAsync("getAllRuleSetsRC", new object[] {
                        GetAllRuleSetsRCRequest}, this.getAllRuleSetsRCOperationCompleted, userState);
        }
        
        private void OngetAllRuleSetsRCOperationCompleted(object arg) {
            if ((this.getAllRuleSetsRCCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllRuleSetsRCCompleted(this, new getAllRuleSetsRCCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/rules/generated/interf", ResponseNamespace="http://symphonia.siemens.com/rules/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetActiveRuleSetRCReply")]
        public SetActiveRuleSetRCReply setActiveRuleSetRC(SetActiveRuleSetRCRequest SetActiveRuleSetRCRequest) {
            object[] results = this.Invoke("setActiveRuleSetRC", new object[] {
                        SetActiveRuleSetRCRequest});
            return ((SetActiveRuleSetRCReply)(results[0]));
        }
        
        public void setActiveRuleSetRCAsync(SetActiveRuleSetRCRequest SetActiveRuleSetRCRequest) {
            this.setActiveRuleSetRCAsync(SetActiveRuleSetRCRequest, null);
        }
        
        public void setActiveRuleSetRCAsync(SetActiveRuleSetRCRequest SetActiveRuleSetRCRequest, object userState) {
            if ((this.setActiveRuleSetRCOperationCompleted == null)) {
                this.setActiveRuleSetRCOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetActiveRuleSetRCOperationCompleted);
            }
            this.InvokeAsync("setActiveRuleSetRC", new object[] {
                        SetActiveRuleSetRCRequest}, this.setActiveRuleSetRCOperationCompleted, userState);
        }
        
        private void OnsetActiveRuleSetRCOperationCompleted(object arg) {
            if ((this.setActiveRuleSetRCCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setActiveRuleSetRCCompleted(this, new setActiveRuleSetRCCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
