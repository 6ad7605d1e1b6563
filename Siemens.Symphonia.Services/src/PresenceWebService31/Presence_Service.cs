namespace Siemens.Symphonia.Services.PresenceWebService31 {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Presence_Binding", Namespace="http://galvevan.siemens.com/presence31/generated/interf")]
    public class Presence_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback subscribeOperationCompleted;
        
        private System.Threading.SendOrPostCallback subscribeListOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsubscribeOperationCompleted;
        
        private System.Threading.SendOrPostCallback acceptSubscriberOperationCompleted;
        
        private System.Threading.SendOrPostCallback blockSubscriberOperationCompleted;
        
        private System.Threading.SendOrPostCallback rejectSubscriberOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSubscriptionsForPresentityOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSubscriptionsBySubscriberOperationCompleted;
        
        private System.Threading.SendOrPostCallback setACLOperationCompleted;
        
        private System.Threading.SendOrPostCallback setACLListOperationCompleted;
        
        private System.Threading.SendOrPostCallback getACLOperationCompleted;
        
        private System.Threading.SendOrPostCallback getACLListOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteACLOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserPresenceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserPresenceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAggMediaPresenceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAggMediaPresenceStatusNoACLOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPresenceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserPreferenceSubscriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserPreferenceSubscriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserPreferenceReciprocateOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserPreferenceReciprocateOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserPreferenceMaxCallsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserPreferenceMaxCallsOperationCompleted;
        
        private System.Threading.SendOrPostCallback overrideUserTimeZoneOperationCompleted;
        
        private System.Threading.SendOrPostCallback clearUserTimeZoneOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserTimeZoneOperationCompleted;
        
        private System.Threading.SendOrPostCallback overrideUserLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback clearUserLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback overrideUserFreeFormNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback clearUserFreeFormNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserFreeFormNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback getResponsibilityForUserIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback getResponsibilitiesForUserIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDeploymentModeOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        public Presence_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_PresenceWebService31_Presence_Service;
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
        
        public event subscribeCompletedEventHandler subscribeCompleted;
        
        public event subscribeListCompletedEventHandler subscribeListCompleted;
        
        public event unsubscribeCompletedEventHandler unsubscribeCompleted;
        
        public event acceptSubscriberCompletedEventHandler acceptSubscriberCompleted;
        
        public event blockSubscriberCompletedEventHandler blockSubscriberCompleted;
        
        public event rejectSubscriberCompletedEventHandler rejectSubscriberCompleted;
        
        public event getSubscriptionsForPresentityCompletedEventHandler getSubscriptionsForPresentityCompleted;
        
        public event getSubscriptionsBySubscriberCompletedEventHandler getSubscriptionsBySubscriberCompleted;
        
        public event setACLCompletedEventHandler setACLCompleted;
        
        public event setACLListCompletedEventHandler setACLListCompleted;
        
        public event getACLCompletedEventHandler getACLCompleted;
        
        public event getACLListCompletedEventHandler getACLListCompleted;
        
        public event deleteACLCompletedEventHandler deleteACLCompleted;
        
        public event setUserPresenceStatusCompletedEventHandler setUserPresenceStatusCompleted;
        
        public event getUserPresenceStatusCompletedEventHandler getUserPresenceStatusCompleted;
        
        public event getAggMediaPresenceStatusCompletedEventHandler getAggMediaPresenceStatusCompleted;
        
        public event getAggMediaPresenceStatusNoACLCompletedEventHandler getAggMediaPresenceStatusNoACLCompleted;
        
        public event getPresenceStatusCompletedEventHandler getPresenceStatusCompleted;
        
        public event setUserPreferenceSubscriptionCompletedEventHandler setUserPreferenceSubscriptionCompleted;
        
        public event getUserPreferenceSubscriptionCompletedEventHandler getUserPreferenceSubscriptionCompleted;
        
        public event setUserPreferenceReciprocateCompletedEventHandler setUserPreferenceReciprocateCompleted;
        
        public event getUserPreferenceReciprocateCompletedEventHandler getUserPreferenceReciprocateCompleted;
        
        public event setUserPreferenceMaxCallsCompletedEventHandler setUserPreferenceMaxCallsCompleted;
        
        public event getUserPreferenceMaxCallsCompletedEventHandler getUserPreferenceMaxCallsCompleted;
        
        public event overrideUserTimeZoneCompletedEventHandler overrideUserTimeZoneCompleted;
        
        public event clearUserTimeZoneCompletedEventHandler clearUserTimeZoneCompleted;
        
        public event getUserTimeZoneCompletedEventHandler getUserTimeZoneCompleted;
        
        public event overrideUserLocationCompletedEventHandler overrideUserLocationCompleted;
        
        public event clearUserLocationCompletedEventHandler clearUserLocationCompleted;
        
        public event getUserLocationCompletedEventHandler getUserLocationCompleted;
        
        public event overrideUserFreeFormNoteCompletedEventHandler overrideUserFreeFormNoteCompleted;
        
        public event clearUserFreeFormNoteCompletedEventHandler clearUserFreeFormNoteCompleted;
        
        public event getUserFreeFormNoteCompletedEventHandler getUserFreeFormNoteCompleted;
        
        public event getResponsibilityForUserIdCompletedEventHandler getResponsibilityForUserIdCompleted;
        
        public event getResponsibilitiesForUserIdsCompletedEventHandler getResponsibilitiesForUserIdsCompleted;
        
        public event getDeploymentModeCompletedEventHandler getDeploymentModeCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("SubscribeListReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("subscribedPresentities", IsNullable=false)]
        public string[] subscribeList(SubscribeListRequest SubscribeListRequest) {
            object[] results = this.Invoke("subscribeList", new object[] {
                        SubscribeListRequest});
            return ((string[])(results[0]));
        }
        
        public void subscribeListAsync(SubscribeListRequest SubscribeListRequest) {
            this.subscribeListAsync(SubscribeListRequest, null);
        }
        
        public void subscribeListAsync(SubscribeListRequest SubscribeListRequest, object userState) {
            if ((this.subscribeListOperationCompleted == null)) {
                this.subscribeListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsubscribeListOperationCompleted);
            }
            this.InvokeAsync("subscribeList", new object[] {
                        SubscribeListRequest}, this.subscribeListOperationCompleted, userState);
        }

        private void OnsubscribeListOperationCompleted(object arg) {
            if ((this.subscribeListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.subscribeListCompleted(this, new subscribeListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("AcceptSubscriberReply")]
        public AcceptSubscriberReply acceptSubscriber(AcceptSubscriberRequest AcceptSubscriberRequest) {
            object[] results = this.Invoke("acceptSubscriber", new object[] {
                        AcceptSubscriberRequest});
            return ((AcceptSubscriberReply)(results[0]));
        }
        
        public void acceptSubscriberAsync(AcceptSubscriberRequest AcceptSubscriberRequest) {
            this.acceptSubscriberAsync(AcceptSubscriberRequest, null);
        }
        
        public void acceptSubscriberAsync(AcceptSubscriberRequest AcceptSubscriberRequest, object userState) {
            if ((this.acceptSubscriberOperationCompleted == null)) {
                this.acceptSubscriberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnacceptSubscriberOperationCompleted);
            }
            this.InvokeAsync("acceptSubscriber", new object[] {
                        AcceptSubscriberRequest}, this.acceptSubscriberOperationCompleted, userState);
        }

        private void OnacceptSubscriberOperationCompleted(object arg) {
            if ((this.acceptSubscriberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.acceptSubscriberCompleted(this, new acceptSubscriberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("BlockSubscriberReply")]
        public BlockSubscriberReply blockSubscriber(BlockSubscriberRequest BlockSubscriberRequest) {
            object[] results = this.Invoke("blockSubscriber", new object[] {
                        BlockSubscriberRequest});
            return ((BlockSubscriberReply)(results[0]));
        }
        
        public void blockSubscriberAsync(BlockSubscriberRequest BlockSubscriberRequest) {
            this.blockSubscriberAsync(BlockSubscriberRequest, null);
        }
        
        public void blockSubscriberAsync(BlockSubscriberRequest BlockSubscriberRequest, object userState) {
            if ((this.blockSubscriberOperationCompleted == null)) {
                this.blockSubscriberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnblockSubscriberOperationCompleted);
            }
            this.InvokeAsync("blockSubscriber", new object[] {
                        BlockSubscriberRequest}, this.blockSubscriberOperationCompleted, userState);
        }

        private void OnblockSubscriberOperationCompleted(object arg) {
            if ((this.blockSubscriberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.blockSubscriberCompleted(this, new blockSubscriberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RejectSubscriberReply")]
        public RejectSubscriberReply rejectSubscriber(RejectSubscriberRequest RejectSubscriberRequest) {
            object[] results = this.Invoke("rejectSubscriber", new object[] {
                        RejectSubscriberRequest});
            return ((RejectSubscriberReply)(results[0]));
        }
        
        public void rejectSubscriberAsync(RejectSubscriberRequest RejectSubscriberRequest) {
            this.rejectSubscriberAsync(RejectSubscriberRequest, null);
        }
        
        public void rejectSubscriberAsync(RejectSubscriberRequest RejectSubscriberRequest, object userState) {
            if ((this.rejectSubscriberOperationCompleted == null)) {
                this.rejectSubscriberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrejectSubscriberOperationCompleted);
            }
            this.InvokeAsync("rejectSubscriber", new object[] {
                        RejectSubscriberRequest}, this.rejectSubscriberOperationCompleted, userState);
        }

        private void OnrejectSubscriberOperationCompleted(object arg) {
            if ((this.rejectSubscriberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rejectSubscriberCompleted(this, new rejectSubscriberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetSubscriptionsForPresentityReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("subscriptionList", IsNullable=false)]
        public PresenceSubscriberPresentityStatus[] getSubscriptionsForPresentity(GetSubscriptionsForPresentityRequest GetSubscriptionsForPresentityRequest) {
            object[] results = this.Invoke("getSubscriptionsForPresentity", new object[] {
                        GetSubscriptionsForPresentityRequest});
            return ((PresenceSubscriberPresentityStatus[])(results[0]));
        }
        
        public void getSubscriptionsForPresentityAsync(GetSubscriptionsForPresentityRequest GetSubscriptionsForPresentityRequest) {
            this.getSubscriptionsForPresentityAsync(GetSubscriptionsForPresentityRequest, null);
        }
        
        public void getSubscriptionsForPresentityAsync(GetSubscriptionsForPresentityRequest GetSubscriptionsForPresentityRequest, object userState) {
            if ((this.getSubscriptionsForPresentityOperationCompleted == null)) {
                this.getSubscriptionsForPresentityOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubscriptionsForPresentityOperationCompleted);
            }
            this.InvokeAsync("getSubscriptionsForPresentity", new object[] {
                        GetSubscriptionsForPresentityRequest}, this.getSubscriptionsForPresentityOperationCompleted, userState);
        }

        private void OngetSubscriptionsForPresentityOperationCompleted(object arg) {
            if ((this.getSubscriptionsForPresentityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSubscriptionsForPresentityCompleted(this, new getSubscriptionsForPresentityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetSubscriptionsBySubscriberReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("subscriptionList", IsNullable=false)]
        public PresenceSubscriberPresentityStatus[] getSubscriptionsBySubscriber(GetSubscriptionsBySubscriberRequest GetSubscriptionsBySubscriberRequest) {
            object[] results = this.Invoke("getSubscriptionsBySubscriber", new object[] {
                        GetSubscriptionsBySubscriberRequest});
            return ((PresenceSubscriberPresentityStatus[])(results[0]));
        }
        
        public void getSubscriptionsBySubscriberAsync(GetSubscriptionsBySubscriberRequest GetSubscriptionsBySubscriberRequest) {
            this.getSubscriptionsBySubscriberAsync(GetSubscriptionsBySubscriberRequest, null);
        }
        
        public void getSubscriptionsBySubscriberAsync(GetSubscriptionsBySubscriberRequest GetSubscriptionsBySubscriberRequest, object userState) {
            if ((this.getSubscriptionsBySubscriberOperationCompleted == null)) {
                this.getSubscriptionsBySubscriberOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubscriptionsBySubscriberOperationCompleted);
            }
            this.InvokeAsync("getSubscriptionsBySubscriber", new object[] {
                        GetSubscriptionsBySubscriberRequest}, this.getSubscriptionsBySubscriberOperationCompleted, userState);
        }

        private void OngetSubscriptionsBySubscriberOperationCompleted(object arg) {
            if ((this.getSubscriptionsBySubscriberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSubscriptionsBySubscriberCompleted(this, new getSubscriptionsBySubscriberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetACLReply")]
        public SetACLReply setACL(SetACLRequest SetACLRequest) {
            object[] results = this.Invoke("setACL", new object[] {
                        SetACLRequest});
            return ((SetACLReply)(results[0]));
        }
        
        public void setACLAsync(SetACLRequest SetACLRequest) {
            this.setACLAsync(SetACLRequest, null);
        }
        
        public void setACLAsync(SetACLRequest SetACLRequest, object userState) {
            if ((this.setACLOperationCompleted == null)) {
                this.setACLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetACLOperationCompleted);
            }
            this.InvokeAsync("setACL", new object[] {
                        SetACLRequest}, this.setACLOperationCompleted, userState);
        }

        private void OnsetACLOperationCompleted(object arg) {
            if ((this.setACLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setACLCompleted(this, new setACLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetACLListReply")]
        public SetACLListReply setACLList(SetACLListRequest SetACLListRequest) {
            object[] results = this.Invoke("setACLList", new object[] {
                        SetACLListRequest});
            return ((SetACLListReply)(results[0]));
        }
        
        public void setACLListAsync(SetACLListRequest SetACLListRequest) {
            this.setACLListAsync(SetACLListRequest, null);
        }
        
        public void setACLListAsync(SetACLListRequest SetACLListRequest, object userState) {
            if ((this.setACLListOperationCompleted == null)) {
                this.setACLListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetACLListOperationCompleted);
            }
            this.InvokeAsync("setACLList", new object[] {
                        SetACLListRequest}, this.setACLListOperationCompleted, userState);
        }

        private void OnsetACLListOperationCompleted(object arg) {
            if ((this.setACLListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setACLListCompleted(this, new setACLListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetACLReply")]
        public GetACLReply getACL(GetACLRequest GetACLRequest) {
            object[] results = this.Invoke("getACL", new object[] {
                        GetACLRequest});
            return ((GetACLReply)(results[0]));
        }
        
        public void getACLAsync(GetACLRequest GetACLRequest) {
            this.getACLAsync(GetACLRequest, null);
        }
        
        public void getACLAsync(GetACLRequest GetACLRequest, object userState) {
            if ((this.getACLOperationCompleted == null)) {
                this.getACLOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetACLOperationCompleted);
            }
            this.InvokeAsync("getACL", new object[] {
                        GetACLRequest}, this.getACLOperationCompleted, userState);
        }

        private void OngetACLOperationCompleted(object arg) {
            if ((this.getACLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getACLCompleted(this, new getACLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetACLListReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("aclInfoList", IsNullable=false)]
        public PresenceACLInfo[] getACLList(GetACLListRequest GetACLListRequest) {
            object[] results = this.Invoke("getACLList", new object[] {
                        GetACLListRequest});
            return ((PresenceACLInfo[])(results[0]));
        }
        
        public void getACLListAsync(GetACLListRequest GetACLListRequest) {
            this.getACLListAsync(GetACLListRequest, null);
        }
        
        public void getACLListAsync(GetACLListRequest GetACLListRequest, object userState) {
            if ((this.getACLListOperationCompleted == null)) {
                this.getACLListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetACLListOperationCompleted);
            }
            this.InvokeAsync("getACLList", new object[] {
                        GetACLListRequest}, this.getACLListOperationCompleted, userState);
        }

        private void OngetACLListOperationCompleted(object arg) {
            if ((this.getACLListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getACLListCompleted(this, new getACLListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteACLReply")]
        public DeleteACLReply deleteACL(DeleteACLRequest DeleteACLRequest) {
            object[] results = this.Invoke("deleteACL", new object[] {
                        DeleteACLRequest});
            return ((DeleteACLReply)(results[0]));
        }
        
        public void deleteACLAsync(DeleteACLRequest DeleteACLRequest) {
            this.deleteACLAsync(DeleteACLRequest, null);
        }
        
        public void deleteACLAsync(DeleteACLRequest DeleteACLRequest, object userState) {
            if ((this.deleteACLOperationCompleted == null)) {
                this.deleteACLOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteACLOperationCompleted);
            }
            this.InvokeAsync("deleteACL", new object[] {
                        DeleteACLRequest}, this.deleteACLOperationCompleted, userState);
        }

        private void OndeleteACLOperationCompleted(object arg) {
            if ((this.deleteACLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteACLCompleted(this, new deleteACLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetUserPresenceStatusReply")]
        public SetUserPresenceStatusReply setUserPresenceStatus(SetUserPresenceStatusRequest SetUserPresenceStatusRequest) {
            object[] results = this.Invoke("setUserPresenceStatus", new object[] {
                        SetUserPresenceStatusRequest});
            return ((SetUserPresenceStatusReply)(results[0]));
        }
        
        public void setUserPresenceStatusAsync(SetUserPresenceStatusRequest SetUserPresenceStatusRequest) {
            this.setUserPresenceStatusAsync(SetUserPresenceStatusRequest, null);
        }
        
        public void setUserPresenceStatusAsync(SetUserPresenceStatusRequest SetUserPresenceStatusRequest, object userState) {
            if ((this.setUserPresenceStatusOperationCompleted == null)) {
                this.setUserPresenceStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetUserPresenceStatusOperationCompleted);
            }
            this.InvokeAsync("setUserPresenceStatus", new object[] {
                        SetUserPresenceStatusRequest}, this.setUserPresenceStatusOperationCompleted, userState);
        }

        private void OnsetUserPresenceStatusOperationCompleted(object arg) {
            if ((this.setUserPresenceStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setUserPresenceStatusCompleted(this, new setUserPresenceStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetUserPresenceStatusReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("userPresenceStatusList", IsNullable=false)]
        public PresenceUserStatus[] getUserPresenceStatus(GetUserPresenceStatusRequest GetUserPresenceStatusRequest) {
            object[] results = this.Invoke("getUserPresenceStatus", new object[] {
                        GetUserPresenceStatusRequest});
            return ((PresenceUserStatus[])(results[0]));
        }
        
        public void getUserPresenceStatusAsync(GetUserPresenceStatusRequest GetUserPresenceStatusRequest) {
            this.getUserPresenceStatusAsync(GetUserPresenceStatusRequest, null);
        }
        
        public void getUserPresenceStatusAsync(GetUserPresenceStatusRequest GetUserPresenceStatusRequest, object userState) {
            if ((this.getUserPresenceStatusOperationCompleted == null)) {
                this.getUserPresenceStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserPresenceStatusOperationCompleted);
            }
            this.InvokeAsync("getUserPresenceStatus", new object[] {
                        GetUserPresenceStatusRequest}, this.getUserPresenceStatusOperationCompleted, userState);
        }

        private void OngetUserPresenceStatusOperationCompleted(object arg) {
            if ((this.getUserPresenceStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUserPresenceStatusCompleted(this, new getUserPresenceStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetAggMediaPresenceStatusReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("aggMediaPresenceStatusList", IsNullable=false)]
        public PresenceAggMediaStatus[] getAggMediaPresenceStatus(GetAggMediaPresenceStatusRequest GetAggMediaPresenceStatusRequest) {
            object[] results = this.Invoke("getAggMediaPresenceStatus", new object[] {
                        GetAggMediaPresenceStatusRequest});
            return ((PresenceAggMediaStatus[])(results[0]));
        }
        
        public void getAggMediaPresenceStatusAsync(GetAggMediaPresenceStatusRequest GetAggMediaPresenceStatusRequest) {
            this.getAggMediaPresenceStatusAsync(GetAggMediaPresenceStatusRequest, null);
        }
        
        public void getAggMediaPresenceStatusAsync(GetAggMediaPresenceStatusRequest GetAggMediaPresenceStatusRequest, object userState) {
            if ((this.getAggMediaPresenceStatusOperationCompleted == null)) {
                this.getAggMediaPresenceStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAggMediaPresenceStatusOperationCompleted);
            }
            this.InvokeAsync("getAggMediaPresenceStatus", new object[] {
                        GetAggMediaPresenceStatusRequest}, this.getAggMediaPresenceStatusOperationCompleted, userState);
        }

        private void OngetAggMediaPresenceStatusOperationCompleted(object arg) {
            if ((this.getAggMediaPresenceStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAggMediaPresenceStatusCompleted(this, new getAggMediaPresenceStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetAggMediaPresenceStatusNoACLReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("aggMediaPresenceStatusList", IsNullable=false)]
        public PresenceAggMediaStatus[] getAggMediaPresenceStatusNoACL([System.Xml.Serialization.XmlArrayItemAttribute("presentities", IsNullable=false)] string[] GetAggMediaPresenceStatusNoACLRequest) {
            object[] results = this.Invoke("getAggMediaPresenceStatusNoACL", new object[] {
                        GetAggMediaPresenceStatusNoACLRequest});
            return ((PresenceAggMediaStatus[])(results[0]));
        }
        
        public void getAggMediaPresenceStatusNoACLAsync(string[] GetAggMediaPresenceStatusNoACLRequest) {
            this.getAggMediaPresenceStatusNoACLAsync(GetAggMediaPresenceStatusNoACLRequest, null);
        }
        
        public void getAggMediaPresenceStatusNoACLAsync(string[] GetAggMediaPresenceStatusNoACLRequest, object userState) {
            if ((this.getAggMediaPresenceStatusNoACLOperationCompleted == null)) {
                this.getAggMediaPresenceStatusNoACLOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAggMediaPresenceStatusNoACLOperationCompleted);
            }
            this.InvokeAsync("getAggMediaPresenceStatusNoACL", new object[] {
                        GetAggMediaPresenceStatusNoACLRequest}, this.getAggMediaPresenceStatusNoACLOperationCompleted, userState);
        }

        private void OngetAggMediaPresenceStatusNoACLOperationCompleted(object arg) {
            if ((this.getAggMediaPresenceStatusNoACLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAggMediaPresenceStatusNoACLCompleted(this, new getAggMediaPresenceStatusNoACLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetPresenceStatusReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("presenceStatusList", IsNullable=false)]
        public PresenceStatus[] getPresenceStatus(GetPresenceStatusRequest GetPresenceStatusRequest) {
            object[] results = this.Invoke("getPresenceStatus", new object[] {
                        GetPresenceStatusRequest});
            return ((PresenceStatus[])(results[0]));
        }
        
        public void getPresenceStatusAsync(GetPresenceStatusRequest GetPresenceStatusRequest) {
            this.getPresenceStatusAsync(GetPresenceStatusRequest, null);
        }
        
        public void getPresenceStatusAsync(GetPresenceStatusRequest GetPresenceStatusRequest, object userState) {
            if ((this.getPresenceStatusOperationCompleted == null)) {
                this.getPresenceStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPresenceStatusOperationCompleted);
            }
            this.InvokeAsync("getPresenceStatus", new object[] {
                        GetPresenceStatusRequest}, this.getPresenceStatusOperationCompleted, userState);
        }

        private void OngetPresenceStatusOperationCompleted(object arg) {
            if ((this.getPresenceStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPresenceStatusCompleted(this, new getPresenceStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetUserPreferenceSubscriptionReply")]
        public SetUserPreferenceSubscriptionReply setUserPreferenceSubscription(SetUserPreferenceSubscriptionRequest SetUserPreferenceSubscriptionRequest) {
            object[] results = this.Invoke("setUserPreferenceSubscription", new object[] {
                        SetUserPreferenceSubscriptionRequest});
            return ((SetUserPreferenceSubscriptionReply)(results[0]));
        }
        
        public void setUserPreferenceSubscriptionAsync(SetUserPreferenceSubscriptionRequest SetUserPreferenceSubscriptionRequest) {
            this.setUserPreferenceSubscriptionAsync(SetUserPreferenceSubscriptionRequest, null);
        }
        
        public void setUserPreferenceSubscriptionAsync(SetUserPreferenceSubscriptionRequest SetUserPreferenceSubscriptionRequest, object userState) {
            if ((this.setUserPreferenceSubscriptionOperationCompleted == null)) {
                this.setUserPreferenceSubscriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetUserPreferenceSubscriptionOperationCompleted);
            }
            this.InvokeAsync("setUserPreferenceSubscription", new object[] {
                        SetUserPreferenceSubscriptionRequest}, this.setUserPreferenceSubscriptionOperationCompleted, userState);
        }

        private void OnsetUserPreferenceSubscriptionOperationCompleted(object arg) {
            if ((this.setUserPreferenceSubscriptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setUserPreferenceSubscriptionCompleted(this, new setUserPreferenceSubscriptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserPreferenceSubscriptionReply")]
        public GetUserPreferenceSubscriptionReply getUserPreferenceSubscription(GetUserPreferenceSubscriptionRequest GetUserPreferenceSubscriptionRequest) {
            object[] results = this.Invoke("getUserPreferenceSubscription", new object[] {
                        GetUserPreferenceSubscriptionRequest});
            return ((GetUserPreferenceSubscriptionReply)(results[0]));
        }
        
        public void getUserPreferenceSubscriptionAsync(GetUserPreferenceSubscriptionRequest GetUserPreferenceSubscriptionRequest) {
            this.getUserPreferenceSubscriptionAsync(GetUserPreferenceSubscriptionRequest, null);
        }
        
        public void getUserPreferenceSubscriptionAsync(GetUserPreferenceSubscriptionRequest GetUserPreferenceSubscriptionRequest, object userState) {
            if ((this.getUserPreferenceSubscriptionOperationCompleted == null)) {
                this.getUserPreferenceSubscriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserPreferenceSubscriptionOperationCompleted);
            }
            this.InvokeAsync("getUserPreferenceSubscription", new object[] {
                        GetUserPreferenceSubscriptionRequest}, this.getUserPreferenceSubscriptionOperationCompleted, userState);
        }

        private void OngetUserPreferenceSubscriptionOperationCompleted(object arg) {
            if ((this.getUserPreferenceSubscriptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUserPreferenceSubscriptionCompleted(this, new getUserPreferenceSubscriptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetUserPreferenceReciprocateReply")]
        public SetUserPreferenceReciprocateReply setUserPreferenceReciprocate(SetUserPreferenceReciprocateRequest SetUserPreferenceReciprocateRequest) {
            object[] results = this.Invoke("setUserPreferenceReciprocate", new object[] {
                        SetUserPreferenceReciprocateRequest});
            return ((SetUserPreferenceReciprocateReply)(results[0]));
        }
        
        public void setUserPreferenceReciprocateAsync(SetUserPreferenceReciprocateRequest SetUserPreferenceReciprocateRequest) {
            this.setUserPreferenceReciprocateAsync(SetUserPreferenceReciprocateRequest, null);
        }
        
        public void setUserPreferenceReciprocateAsync(SetUserPreferenceReciprocateRequest SetUserPreferenceReciprocateRequest, object userState) {
            if ((this.setUserPreferenceReciprocateOperationCompleted == null)) {
                this.setUserPreferenceReciprocateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetUserPreferenceReciprocateOperationCompleted);
            }
            this.InvokeAsync("setUserPreferenceReciprocate", new object[] {
                        SetUserPreferenceReciprocateRequest}, this.setUserPreferenceReciprocateOperationCompleted, userState);
        }

        private void OnsetUserPreferenceReciprocateOperationCompleted(object arg) {
            if ((this.setUserPreferenceReciprocateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setUserPreferenceReciprocateCompleted(this, new setUserPreferenceReciprocateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserPreferenceReciprocateReply")]
        public GetUserPreferenceReciprocateReply getUserPreferenceReciprocate(GetUserPreferenceReciprocateRequest GetUserPreferenceReciprocateRequest) {
            object[] results = this.Invoke("getUserPreferenceReciprocate", new object[] {
                        GetUserPreferenceReciprocateRequest});
            return ((GetUserPreferenceReciprocateReply)(results[0]));
        }
        
        public void getUserPreferenceReciprocateAsync(GetUserPreferenceReciprocateRequest GetUserPreferenceReciprocateRequest) {
            this.getUserPreferenceReciprocateAsync(GetUserPreferenceReciprocateRequest, null);
        }
        
        public void getUserPreferenceReciprocateAsync(GetUserPreferenceReciprocateRequest GetUserPreferenceReciprocateRequest, object userState) {
            if ((this.getUserPreferenceReciprocateOperationCompleted == null)) {
                this.getUserPreferenceReciprocateOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserPreferenceReciprocateOperationCompleted);
            }
            this.InvokeAsync("getUserPreferenceReciprocate", new object[] {
                        GetUserPreferenceReciprocateRequest}, this.getUserPreferenceReciprocateOperationCompleted, userState);
        }

        private void OngetUserPreferenceReciprocateOperationCompleted(object arg) {
            if ((this.getUserPreferenceReciprocateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUserPreferenceReciprocateCompleted(this, new getUserPreferenceReciprocateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetUserPreferenceMaxCallsReply")]
        public SetUserPreferenceMaxCallsReply setUserPreferenceMaxCalls(SetUserPreferenceMaxCallsRequest SetUserPreferenceMaxCallsRequest) {
            object[] results = this.Invoke("setUserPreferenceMaxCalls", new object[] {
                        SetUserPreferenceMaxCallsRequest});
            return ((SetUserPreferenceMaxCallsReply)(results[0]));
        }
        
        public void setUserPreferenceMaxCallsAsync(SetUserPreferenceMaxCallsRequest SetUserPreferenceMaxCallsRequest) {
            this.setUserPreferenceMaxCallsAsync(SetUserPreferenceMaxCallsRequest, null);
        }
        
        public void setUserPreferenceMaxCallsAsync(SetUserPreferenceMaxCallsRequest SetUserPreferenceMaxCallsRequest, object userState) {
            if ((this.setUserPreferenceMaxCallsOperationCompleted == null)) {
                this.setUserPreferenceMaxCallsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetUserPreferenceMaxCallsOperationCompleted);
            }
            this.InvokeAsync("setUserPreferenceMaxCalls", new object[] {
                        SetUserPreferenceMaxCallsRequest}, this.setUserPreferenceMaxCallsOperationCompleted, userState);
        }

        private void OnsetUserPreferenceMaxCallsOperationCompleted(object arg) {
            if ((this.setUserPreferenceMaxCallsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setUserPreferenceMaxCallsCompleted(this, new setUserPreferenceMaxCallsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserPreferenceMaxCallsReply")]
        public GetUserPreferenceMaxCallsReply getUserPreferenceMaxCalls(GetUserPreferenceMaxCallsRequest GetUserPreferenceMaxCallsRequest) {
            object[] results = this.Invoke("getUserPreferenceMaxCalls", new object[] {
                        GetUserPreferenceMaxCallsRequest});
            return ((GetUserPreferenceMaxCallsReply)(results[0]));
        }
        
        public void getUserPreferenceMaxCallsAsync(GetUserPreferenceMaxCallsRequest GetUserPreferenceMaxCallsRequest) {
            this.getUserPreferenceMaxCallsAsync(GetUserPreferenceMaxCallsRequest, null);
        }
        
        public void getUserPreferenceMaxCallsAsync(GetUserPreferenceMaxCallsRequest GetUserPreferenceMaxCallsRequest, object userState) {
            if ((this.getUserPreferenceMaxCallsOperationCompleted == null)) {
                this.getUserPreferenceMaxCallsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserPreferenceMaxCallsOperationCompleted);
            }
            this.InvokeAsync("getUserPreferenceMaxCalls", new object[] {
                        GetUserPreferenceMaxCallsRequest}, this.getUserPreferenceMaxCallsOperationCompleted, userState);
        }

        private void OngetUserPreferenceMaxCallsOperationCompleted(object arg) {
            if ((this.getUserPreferenceMaxCallsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUserPreferenceMaxCallsCompleted(this, new getUserPreferenceMaxCallsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("OverrideUserTimeZoneReply")]
        public OverrideUserTimeZoneReply overrideUserTimeZone(OverrideUserTimeZoneRequest OverrideUserTimeZoneRequest) {
            object[] results = this.Invoke("overrideUserTimeZone", new object[] {
                        OverrideUserTimeZoneRequest});
            return ((OverrideUserTimeZoneReply)(results[0]));
        }
        
        public void overrideUserTimeZoneAsync(OverrideUserTimeZoneRequest OverrideUserTimeZoneRequest) {
            this.overrideUserTimeZoneAsync(OverrideUserTimeZoneRequest, null);
        }
        
        public void overrideUserTimeZoneAsync(OverrideUserTimeZoneRequest OverrideUserTimeZoneRequest, object userState) {
            if ((this.overrideUserTimeZoneOperationCompleted == null)) {
                this.overrideUserTimeZoneOperationCompleted = new System.Threading.SendOrPostCallback(this.OnoverrideUserTimeZoneOperationCompleted);
            }
            this.InvokeAsync("overrideUserTimeZone", new object[] {
                        OverrideUserTimeZoneRequest}, this.overrideUserTimeZoneOperationCompleted, userState);
        }

        private void OnoverrideUserTimeZoneOperationCompleted(object arg) {
            if ((this.overrideUserTimeZoneCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.overrideUserTimeZoneCompleted(this, new overrideUserTimeZoneCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ClearUserTimeZoneReply")]
        public ClearUserTimeZoneReply clearUserTimeZone(ClearUserTimeZoneRequest ClearUserTimeZoneRequest) {
            object[] results = this.Invoke("clearUserTimeZone", new object[] {
                        ClearUserTimeZoneRequest});
            return ((ClearUserTimeZoneReply)(results[0]));
        }
        
        public void clearUserTimeZoneAsync(ClearUserTimeZoneRequest ClearUserTimeZoneRequest) {
            this.clearUserTimeZoneAsync(ClearUserTimeZoneRequest, null);
        }
        
        public void clearUserTimeZoneAsync(ClearUserTimeZoneRequest ClearUserTimeZoneRequest, object userState) {
            if ((this.clearUserTimeZoneOperationCompleted == null)) {
                this.clearUserTimeZoneOperationCompleted = new System.Threading.SendOrPostCallback(this.OnclearUserTimeZoneOperationCompleted);
            }
            this.InvokeAsync("clearUserTimeZone", new object[] {
                        ClearUserTimeZoneRequest}, this.clearUserTimeZoneOperationCompleted, userState);
        }

        private void OnclearUserTimeZoneOperationCompleted(object arg) {
            if ((this.clearUserTimeZoneCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.clearUserTimeZoneCompleted(this, new clearUserTimeZoneCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserTimeZoneReply")]
        public GetUserTimeZoneReply getUserTimeZone(GetUserTimeZoneRequest GetUserTimeZoneRequest) {
            object[] results = this.Invoke("getUserTimeZone", new object[] {
                        GetUserTimeZoneRequest});
            return ((GetUserTimeZoneReply)(results[0]));
        }
        
        public void getUserTimeZoneAsync(GetUserTimeZoneRequest GetUserTimeZoneRequest) {
            this.getUserTimeZoneAsync(GetUserTimeZoneRequest, null);
        }
        
        public void getUserTimeZoneAsync(GetUserTimeZoneRequest GetUserTimeZoneRequest, object userState) {
            if ((this.getUserTimeZoneOperationCompleted == null)) {
                this.getUserTimeZoneOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserTimeZoneOperationCompleted);
            }
            this.InvokeAsync("getUserTimeZone", new object[] {
                        GetUserTimeZoneRequest}, this.getUserTimeZoneOperationCompleted, userState);
        }

        private void OngetUserTimeZoneOperationCompleted(object arg) {
            if ((this.getUserTimeZoneCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUserTimeZoneCompleted(this, new getUserTimeZoneCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("OverrideUserLocationReply")]
        public OverrideUserLocationReply overrideUserLocation(OverrideUserLocationRequest OverrideUserLocationRequest) {
            object[] results = this.Invoke("overrideUserLocation", new object[] {
                        OverrideUserLocationRequest});
            return ((OverrideUserLocationReply)(results[0]));
        }
        
        public void overrideUserLocationAsync(OverrideUserLocationRequest OverrideUserLocationRequest) {
            this.overrideUserLocationAsync(OverrideUserLocationRequest, null);
        }
        
        public void overrideUserLocationAsync(OverrideUserLocationRequest OverrideUserLocationRequest, object userState) {
            if ((this.overrideUserLocationOperationCompleted == null)) {
                this.overrideUserLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnoverrideUserLocationOperationCompleted);
            }
            this.InvokeAsync("overrideUserLocation", new object[] {
                        OverrideUserLocationRequest}, this.overrideUserLocationOperationCompleted, userState);
        }

        private void OnoverrideUserLocationOperationCompleted(object arg) {
            if ((this.overrideUserLocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.overrideUserLocationCompleted(this, new overrideUserLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ClearUserLocationReply")]
        public ClearUserLocationReply clearUserLocation(ClearUserLocationRequest ClearUserLocationRequest) {
            object[] results = this.Invoke("clearUserLocation", new object[] {
                        ClearUserLocationRequest});
            return ((ClearUserLocationReply)(results[0]));
        }
        
        public void clearUserLocationAsync(ClearUserLocationRequest ClearUserLocationRequest) {
            this.clearUserLocationAsync(ClearUserLocationRequest, null);
        }
        
        public void clearUserLocationAsync(ClearUserLocationRequest ClearUserLocationRequest, object userState) {
            if ((this.clearUserLocationOperationCompleted == null)) {
                this.clearUserLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnclearUserLocationOperationCompleted);
            }
            this.InvokeAsync("clearUserLocation", new object[] {
                        ClearUserLocationRequest}, this.clearUserLocationOperationCompleted, userState);
        }

        private void OnclearUserLocationOperationCompleted(object arg) {
            if ((this.clearUserLocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.clearUserLocationCompleted(this, new clearUserLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserLocationReply")]
        public GetUserLocationReply getUserLocation(GetUserLocationRequest GetUserLocationRequest) {
            object[] results = this.Invoke("getUserLocation", new object[] {
                        GetUserLocationRequest});
            return ((GetUserLocationReply)(results[0]));
        }
        
        public void getUserLocationAsync(GetUserLocationRequest GetUserLocationRequest) {
            this.getUserLocationAsync(GetUserLocationRequest, null);
        }
        
        public void getUserLocationAsync(GetUserLocationRequest GetUserLocationRequest, object userState) {
            if ((this.getUserLocationOperationCompleted == null)) {
                this.getUserLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserLocationOperationCompleted);
            }
            this.InvokeAsync("getUserLocation", new object[] {
                        GetUserLocationRequest}, this.getUserLocationOperationCompleted, userState);
        }

        private void OngetUserLocationOperationCompleted(object arg) {
            if ((this.getUserLocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUserLocationCompleted(this, new getUserLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("OverrideUserFreeFormNoteReply")]
        public OverrideUserFreeFormNoteReply overrideUserFreeFormNote(OverrideUserFreeFormNoteRequest OverrideUserFreeFormNoteRequest) {
            object[] results = this.Invoke("overrideUserFreeFormNote", new object[] {
                        OverrideUserFreeFormNoteRequest});
            return ((OverrideUserFreeFormNoteReply)(results[0]));
        }
        
        public void overrideUserFreeFormNoteAsync(OverrideUserFreeFormNoteRequest OverrideUserFreeFormNoteRequest) {
            this.overrideUserFreeFormNoteAsync(OverrideUserFreeFormNoteRequest, null);
        }
        
        public void overrideUserFreeFormNoteAsync(OverrideUserFreeFormNoteRequest OverrideUserFreeFormNoteRequest, object userState) {
            if ((this.overrideUserFreeFormNoteOperationCompleted == null)) {
                this.overrideUserFreeFormNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnoverrideUserFreeFormNoteOperationCompleted);
            }
            this.InvokeAsync("overrideUserFreeFormNote", new object[] {
                        OverrideUserFreeFormNoteRequest}, this.overrideUserFreeFormNoteOperationCompleted, userState);
        }

        private void OnoverrideUserFreeFormNoteOperationCompleted(object arg) {
            if ((this.overrideUserFreeFormNoteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.overrideUserFreeFormNoteCompleted(this, new overrideUserFreeFormNoteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ClearUserFreeFormNoteReply")]
        public ClearUserFreeFormNoteReply clearUserFreeFormNote(ClearUserFreeFormNoteRequest ClearUserFreeFormNoteRequest) {
            object[] results = this.Invoke("clearUserFreeFormNote", new object[] {
                        ClearUserFreeFormNoteRequest});
            return ((ClearUserFreeFormNoteReply)(results[0]));
        }
        
        public void clearUserFreeFormNoteAsync(ClearUserFreeFormNoteRequest ClearUserFreeFormNoteRequest) {
            this.clearUserFreeFormNoteAsync(ClearUserFreeFormNoteRequest, null);
        }
        
        public void clearUserFreeFormNoteAsync(ClearUserFreeFormNoteRequest ClearUserFreeFormNoteRequest, object userState) {
            if ((this.clearUserFreeFormNoteOperationCompleted == null)) {
                this.clearUserFreeFormNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnclearUserFreeFormNoteOperationCompleted);
            }
            this.InvokeAsync("clearUserFreeFormNote", new object[] {
                        ClearUserFreeFormNoteRequest}, this.clearUserFreeFormNoteOperationCompleted, userState);
        }

        private void OnclearUserFreeFormNoteOperationCompleted(object arg) {
            if ((this.clearUserFreeFormNoteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.clearUserFreeFormNoteCompleted(this, new clearUserFreeFormNoteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserFreeFormNoteReply")]
        public GetUserFreeFormNoteReply getUserFreeFormNote(GetUserFreeFormNoteRequest GetUserFreeFormNoteRequest) {
            object[] results = this.Invoke("getUserFreeFormNote", new object[] {
                        GetUserFreeFormNoteRequest});
            return ((GetUserFreeFormNoteReply)(results[0]));
        }
        
        public void getUserFreeFormNoteAsync(GetUserFreeFormNoteRequest GetUserFreeFormNoteRequest) {
            this.getUserFreeFormNoteAsync(GetUserFreeFormNoteRequest, null);
        }
        
        public void getUserFreeFormNoteAsync(GetUserFreeFormNoteRequest GetUserFreeFormNoteRequest, object userState) {
            if ((this.getUserFreeFormNoteOperationCompleted == null)) {
                this.getUserFreeFormNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserFreeFormNoteOperationCompleted);
            }
            this.InvokeAsync("getUserFreeFormNote", new object[] {
                        GetUserFreeFormNoteRequest}, this.getUserFreeFormNoteOperationCompleted, userState);
        }

        private void OngetUserFreeFormNoteOperationCompleted(object arg) {
            if ((this.getUserFreeFormNoteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUserFreeFormNoteCompleted(this, new getUserFreeFormNoteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetResponsibilityForUserIdReply")]
        public GetResponsibilityForUserIdReply getResponsibilityForUserId(GetResponsibilityForUserIdRequest GetResponsibilityForUserIdRequest) {
            object[] results = this.Invoke("getResponsibilityForUserId", new object[] {
                        GetResponsibilityForUserIdRequest});
            return ((GetResponsibilityForUserIdReply)(results[0]));
        }
        
        public void getResponsibilityForUserIdAsync(GetResponsibilityForUserIdRequest GetResponsibilityForUserIdRequest) {
            this.getResponsibilityForUserIdAsync(GetResponsibilityForUserIdRequest, null);
        }
        
        public void getResponsibilityForUserIdAsync(GetResponsibilityForUserIdRequest GetResponsibilityForUserIdRequest, object userState) {
            if ((this.getResponsibilityForUserIdOperationCompleted == null)) {
                this.getResponsibilityForUserIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetResponsibilityForUserIdOperationCompleted);
            }
            this.InvokeAsync("getResponsibilityForUserId", new object[] {
                        GetResponsibilityForUserIdRequest}, this.getResponsibilityForUserIdOperationCompleted, userState);
        }

        private void OngetResponsibilityForUserIdOperationCompleted(object arg) {
            if ((this.getResponsibilityForUserIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getResponsibilityForUserIdCompleted(this, new getResponsibilityForUserIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetResponsibilitiesForUserIdsReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("responsibilityList", IsNullable=false)]
        public PresenceResponsibilityList[] getResponsibilitiesForUserIds([System.Xml.Serialization.XmlArrayItemAttribute("presentities", IsNullable=false)] string[] GetResponsibilitiesForUserIdsRequest) {
            object[] results = this.Invoke("getResponsibilitiesForUserIds", new object[] {
                        GetResponsibilitiesForUserIdsRequest});
            return ((PresenceResponsibilityList[])(results[0]));
        }
        
        public void getResponsibilitiesForUserIdsAsync(string[] GetResponsibilitiesForUserIdsRequest) {
            this.getResponsibilitiesForUserIdsAsync(GetResponsibilitiesForUserIdsRequest, null);
        }
        
        public void getResponsibilitiesForUserIdsAsync(string[] GetResponsibilitiesForUserIdsRequest, object userState) {
            if ((this.getResponsibilitiesForUserIdsOperationCompleted == null)) {
                this.getResponsibilitiesForUserIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetResponsibilitiesForUserIdsOperationCompleted);
            }
            this.InvokeAsync("getResponsibilitiesForUserIds", new object[] {
                        GetResponsibilitiesForUserIdsRequest}, this.getResponsibilitiesForUserIdsOperationCompleted, userState);
        }

        private void OngetResponsibilitiesForUserIdsOperationCompleted(object arg) {
            if ((this.getResponsibilitiesForUserIdsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getResponsibilitiesForUserIdsCompleted(this, new getResponsibilitiesForUserIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://galvevan.siemens.com/presence31/generated/interf", ResponseNamespace="http://galvevan.siemens.com/presence31/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDeploymentModeReply")]
        public GetDeploymentModeReply getDeploymentMode(GetDeploymentModeRequest GetDeploymentModeRequest) {
            object[] results = this.Invoke("getDeploymentMode", new object[] {
                        GetDeploymentModeRequest});
            return ((GetDeploymentModeReply)(results[0]));
        }
        
        public void getDeploymentModeAsync(GetDeploymentModeRequest GetDeploymentModeRequest) {
            this.getDeploymentModeAsync(GetDeploymentModeRequest, null);
        }
        
        public void getDeploymentModeAsync(GetDeploymentModeRequest GetDeploymentModeRequest, object userState) {
            if ((this.getDeploymentModeOperationCompleted == null)) {
                this.getDeploymentModeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDeploymentModeOperationCompleted);
            }
            this.InvokeAsync("getDeploymentMode", new object[] {
                        GetDeploymentModeRequest}, this.getDeploymentModeOperationCompleted, userState);
        }

        private void OngetDeploymentModeOperationCompleted(object arg) {
            if ((this.getDeploymentModeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDeploymentModeCompleted(this, new getDeploymentModeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
