namespace Siemens.Symphonia.Services.EventBrokerWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EventBroker_Binding", Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    public class EventBroker_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback initiateSessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback modifySubscriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback refreshSessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback subscribeOperationCompleted;
        
        private System.Threading.SendOrPostCallback terminateSessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsubscribeOperationCompleted;
        
        private System.Threading.SendOrPostCallback pullEventsOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public EventBroker_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_EventBrokerWebService_EventBroker_Service;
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
        
        public event initiateSessionCompletedEventHandler initiateSessionCompleted;
        
        public event modifySubscriptionCompletedEventHandler modifySubscriptionCompleted;
        
        public event refreshSessionCompletedEventHandler refreshSessionCompleted;
        
        public event subscribeCompletedEventHandler subscribeCompleted;
        
        public event terminateSessionCompletedEventHandler terminateSessionCompleted;
        
        public event unsubscribeCompletedEventHandler unsubscribeCompleted;
        
        public event pullEventsCompletedEventHandler pullEventsCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", ResponseNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SessionInitiationReply")]
        public SessionInitiationReply initiateSession(SessionInitiationRequest SessionInitiationRequest) {
            object[] results = this.Invoke("initiateSession", new object[] {
                        SessionInitiationRequest});
            return ((SessionInitiationReply)(results[0]));
        }
        
        public void initiateSessionAsync(SessionInitiationRequest SessionInitiationRequest) {
            this.initiateSessionAsync(SessionInitiationRequest, null);
        }
        
        public void initiateSessionAsync(SessionInitiationRequest SessionInitiationRequest, object userState) {
            if ((this.initiateSessionOperationCompleted == null)) {
                this.initiateSessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OninitiateSessionOperationCompleted);
            }
            this.InvokeAsync("initiateSession", new object[] {
                        SessionInitiationRequest}, this.initiateSessionOperationCompleted, userState);
        }
        
        private void OninitiateSessionOperationCompleted(object arg) {
            if ((this.initiateSessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.initiateSessionCompleted(this, new initiateSessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", ResponseNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ModifySubscriptionReply")]
        public ModifySubscriptionReply modifySubscription(ModifySubscriptionRequest ModifySubscriptionRequest) {
            object[] results = this.Invoke("modifySubscription", new object[] {
                        ModifySubscriptionRequest});
            return ((ModifySubscriptionReply)(results[0]));
        }
        
        public void modifySubscriptionAsync(ModifySubscriptionRequest ModifySubscriptionRequest) {
            this.modifySubscriptionAsync(ModifySubscriptionRequest, null);
        }
        
        public void modifySubscriptionAsync(ModifySubscriptionRequest ModifySubscriptionRequest, object userState) {
            if ((this.modifySubscriptionOperationCompleted == null)) {
                this.modifySubscriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmodifySubscriptionOperationCompleted);
            }
            this.InvokeAsync("modifySubscription", new object[] {
                        ModifySubscriptionRequest}, this.modifySubscriptionOperationCompleted, userState);
        }
        
        private void OnmodifySubscriptionOperationCompleted(object arg) {
            if ((this.modifySubscriptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.modifySubscriptionCompleted(this, new modifySubscriptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", ResponseNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SessionRefreshReply")]
        public SessionRefreshReply refreshSession(SessionRefreshRequest SessionRefreshRequest) {
            object[] results = this.Invoke("refreshSession", new object[] {
                        SessionRefreshRequest});
            return ((SessionRefreshReply)(results[0]));
        }
        
        public void refreshSessionAsync(SessionRefreshRequest SessionRefreshRequest) {
            this.refreshSessionAsync(SessionRefreshRequest, null);
        }
        
        public void refreshSessionAsync(SessionRefreshRequest SessionRefreshRequest, object userState) {
            if ((this.refreshSessionOperationCompleted == null)) {
                this.refreshSessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrefreshSessionOperationCompleted);
            }
            this.InvokeAsync("refreshSession", new object[] {
                        SessionRefreshRequest}, this.refreshSessionOperationCompleted, userState);
        }
        
        private void OnrefreshSessionOperationCompleted(object arg) {
            if ((this.refreshSessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.refreshSessionCompleted(this, new refreshSessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", ResponseNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SubscribeReply")]
        public SubscribeReply subscribe(SubscribeRequest SubscribeRequest) {
            object[] results = this.Invoke("subscribe", new object[] {
                        SubscribeRequest});
            return ((SubscribeReply)(results[0]));
        }
        
        public void subscribeAsync(SubscribeRequest SubscribeRequest) {
            this.subscribeAsync(SubscribeRequest, null);
        }
        
        public void subscribeAsync(SubscribeRequest SubscribeRequest, object userState) {
            if ((this.subscribeOperationCompleted == null)) {
                this.subscribeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsubscribeOperationCompleted);
            }
            this.InvokeAsync("subscribe", new object[] {
                        SubscribeRequest}, this.subscribeOperationCompleted, userState);
        }
        
        private void OnsubscribeOperationCompleted(object arg) {
            if ((this.subscribeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.subscribeCompleted(this, new subscribeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", ResponseNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SessionTerminationReply")]
        public SessionTerminationReply terminateSession(SessionTerminationRequest SessionTerminationRequest) {
            object[] results = this.Invoke("terminateSession", new object[] {
                        SessionTerminationRequest});
            return ((SessionTerminationReply)(results[0]));
        }
        
        public void terminateSessionAsync(SessionTerminationRequest SessionTerminationRequest) {
            this.terminateSessionAsync(SessionTerminationRequest, null);
        }
        
        public void terminateSessionAsync(SessionTerminationRequest SessionTerminationRequest, object userState) {
            if ((this.terminateSessionOperationCompleted == null)) {
                this.terminateSessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnterminateSessionOperationCompleted);
            }
            this.InvokeAsync("terminateSession", new object[] {
                        SessionTerminationRequest}, this.terminateSessionOperationCompleted, userState);
        }
        
        private void OnterminateSessionOperationCompleted(object arg) {
            if ((this.terminateSessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.terminateSessionCompleted(this, new terminateSessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", ResponseNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UnsubscribeReply")]
        public UnsubscribeReply unsubscribe(UnsubscribeRequest UnsubscribeRequest) {
            object[] results = this.Invoke("unsubscribe", new object[] {
                        UnsubscribeRequest});
            return ((UnsubscribeReply)(results[0]));
        }
        
        public void unsubscribeAsync(UnsubscribeRequest UnsubscribeRequest) {
            this.unsubscribeAsync(UnsubscribeRequest, null);
        }
        
        public void unsubscribeAsync(UnsubscribeRequest UnsubscribeRequest, object userState) {
            if ((this.unsubscribeOperationCompleted == null)) {
                this.unsubscribeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnunsubscribeOperationCompleted);
            }
            this.InvokeAsync("unsubscribe", new object[] {
                        UnsubscribeRequest}, this.unsubscribeOperationCompleted, userState);
        }
        
        private void OnunsubscribeOperationCompleted(object arg) {
            if ((this.unsubscribeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unsubscribeCompleted(this, new unsubscribeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", ResponseNamespace="http://symphonia.siemens.com/eventbroker/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("PullEventsReply")]
        public PullEventsReply pullEvents(PullEventsRequest PullEventsRequest) {
            object[] results = this.Invoke("pullEvents", new object[] {
                        PullEventsRequest});
            return ((PullEventsReply)(results[0]));
        }
        
        public void pullEventsAsync(PullEventsRequest PullEventsRequest) {
            this.pullEventsAsync(PullEventsRequest, null);
        }
        
        public void pullEventsAsync(PullEventsRequest PullEventsRequest, object userState) {
            if ((this.pullEventsOperationCompleted == null)) {
                this.pullEventsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnpullEventsOperationCompleted);
            }
            this.InvokeAsync("pullEvents", new object[] {
                        PullEventsRequest}, this.pullEventsOperationCompleted, userState);
        }
        
        private void OnpullEventsOperationCompleted(object arg) {
            if ((this.pullEventsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.pullEventsCompleted(this, new pullEventsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
