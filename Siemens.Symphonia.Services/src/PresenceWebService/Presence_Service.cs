using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System.Web.Services;

namespace Siemens.Symphonia.Services.PresenceWebService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Presence_Binding", Namespace="http://symphonia.siemens.com/presence/generated/interf")]
    public class Presence_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback getPresenceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPresenceStatusEntryOperationCompleted;
        
        private System.Threading.SendOrPostCallback setPresenceUserStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback subscribeOperationCompleted;
        
        private System.Threading.SendOrPostCallback acceptSubscriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback rejectSubscriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback addACLEntryOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteACLEntryOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateACLEntryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getACLEntryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getACLOperationCompleted;
        
        private System.Threading.SendOrPostCallback setACLOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSubscriptionPermissionListOperationCompleted;
        
        private System.Threading.SendOrPostCallback querySubscriptionListOperationCompleted;
        
        private System.Threading.SendOrPostCallback querySubscriberListOperationCompleted;
        
        private System.Threading.SendOrPostCallback unsubscribeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserPresenceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAggMediaPresenceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getResponsibilityForUserIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSametimeDeploymentModeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAggMediaPresenceStatusEntryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserPresenceStatusEntryOperationCompleted;
        
        private System.Threading.SendOrPostCallback subscribeAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback setNumActiveCallsMaxOperationCompleted;
        
        private System.Threading.SendOrPostCallback getNumActiveCallsMaxOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDefaultPresenceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDefaultAggMediaPresenceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserPreferenceMaxCallsOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserPreferenceMaxCallsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserPreferenceReciprocateOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserPreferenceReciprocateOperationCompleted;
        
        private System.Threading.SendOrPostCallback blockSubscriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserFreeFormNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserFreeFormNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback overrideUserFreeFormNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback clearUserFreeFormNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserTimeZoneOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserTimeZoneOperationCompleted;
        
        private System.Threading.SendOrPostCallback overrideUserTimeZoneOperationCompleted;
        
        private System.Threading.SendOrPostCallback clearUserTimeZoneOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback overrideUserLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback clearUserLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback setACLPreferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getACLPreferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getOverrideUserFreeFormNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback getOverrideUserTimeZoneOperationCompleted;
        
        private System.Threading.SendOrPostCallback getOverrideUserLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserPresenceStatusListOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public Presence_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_PresenceWebService_Presence_Service;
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
        
        public event getPresenceStatusCompletedEventHandler getPresenceStatusCompleted;
        
        public event getPresenceStatusEntryCompletedEventHandler getPresenceStatusEntryCompleted;
        
        public event setPresenceUserStatusCompletedEventHandler setPresenceUserStatusCompleted;
        
        public event subscribeCompletedEventHandler subscribeCompleted;
        
        public event acceptSubscriptionCompletedEventHandler acceptSubscriptionCompleted;
        
        public event rejectSubscriptionCompletedEventHandler rejectSubscriptionCompleted;
        
        public event addACLEntryCompletedEventHandler addACLEntryCompleted;
        
        public event deleteACLEntryCompletedEventHandler deleteACLEntryCompleted;
        
        public event updateACLEntryCompletedEventHandler updateACLEntryCompleted;
        
        public event getACLEntryCompletedEventHandler getACLEntryCompleted;
        
        public event getACLCompletedEventHandler getACLCompleted;
        
        public event setACLCompletedEventHandler setACLCompleted;
        
        public event getSubscriptionPermissionListCompletedEventHandler getSubscriptionPermissionListCompleted;
        
        public event querySubscriptionListCompletedEventHandler querySubscriptionListCompleted;
        
        public event querySubscriberListCompletedEventHandler querySubscriberListCompleted;
        
        public event unsubscribeCompletedEventHandler unsubscribeCompleted;
        
        public event getUserPresenceStatusCompletedEventHandler getUserPresenceStatusCompleted;
        
        public event getAggMediaPresenceStatusCompletedEventHandler getAggMediaPresenceStatusCompleted;
        
        public event getResponsibilityForUserIdCompletedEventHandler getResponsibilityForUserIdCompleted;
        
        public event getSametimeDeploymentModeCompletedEventHandler getSametimeDeploymentModeCompleted;
        
        public event getAggMediaPresenceStatusEntryCompletedEventHandler getAggMediaPresenceStatusEntryCompleted;
        
        public event getUserPresenceStatusEntryCompletedEventHandler getUserPresenceStatusEntryCompleted;
        
        public event subscribeAllCompletedEventHandler subscribeAllCompleted;
        
        public event setNumActiveCallsMaxCompletedEventHandler setNumActiveCallsMaxCompleted;
        
        public event getNumActiveCallsMaxCompletedEventHandler getNumActiveCallsMaxCompleted;
        
        public event getDefaultPresenceStatusCompletedEventHandler getDefaultPresenceStatusCompleted;
        
        public event getDefaultAggMediaPresenceStatusCompletedEventHandler getDefaultAggMediaPresenceStatusCompleted;
        
        public event getUserPreferenceMaxCallsCompletedEventHandler getUserPreferenceMaxCallsCompleted;
        
        public event setUserPreferenceMaxCallsCompletedEventHandler setUserPreferenceMaxCallsCompleted;
        
        public event getUserPreferenceReciprocateCompletedEventHandler getUserPreferenceReciprocateCompleted;
        
        public event setUserPreferenceReciprocateCompletedEventHandler setUserPreferenceReciprocateCompleted;
        
        public event blockSubscriptionCompletedEventHandler blockSubscriptionCompleted;
        
        public event setUserFreeFormNoteCompletedEventHandler setUserFreeFormNoteCompleted;
        
        public event getUserFreeFormNoteCompletedEventHandler getUserFreeFormNoteCompleted;
        
        public event overrideUserFreeFormNoteCompletedEventHandler overrideUserFreeFormNoteCompleted;
        
        public event clearUserFreeFormNoteCompletedEventHandler clearUserFreeFormNoteCompleted;
        
        public event setUserTimeZoneCompletedEventHandler setUserTimeZoneCompleted;
        
        public event getUserTimeZoneCompletedEventHandler getUserTimeZoneCompleted;
        
        public event overrideUserTimeZoneCompletedEventHandler overrideUserTimeZoneCompleted;
        
        public event clearUserTimeZoneCompletedEventHandler clearUserTimeZoneCompleted;
        
        public event setUserLocationCompletedEventHandler setUserLocationCompleted;
        
        public event getUserLocationCompletedEventHandler getUserLocationCompleted;
        
        public event overrideUserLocationCompletedEventHandler overrideUserLocationCompleted;
        
        public event clearUserLocationCompletedEventHandler clearUserLocationCompleted;
        
        public event setACLPreferenceCompletedEventHandler setACLPreferenceCompleted;
        
        public event getACLPreferenceCompletedEventHandler getACLPreferenceCompleted;
        
        public event getOverrideUserFreeFormNoteCompletedEventHandler getOverrideUserFreeFormNoteCompleted;
        
        public event getOverrideUserTimeZoneCompletedEventHandler getOverrideUserTimeZoneCompleted;
        
        public event getOverrideUserLocationCompletedEventHandler getOverrideUserLocationCompleted;
        
        public event getUserPresenceStatusListCompletedEventHandler getUserPresenceStatusListCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetPresenceStatusReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("statusList", IsNullable=false)]
        public PresenceStatus[] getPresenceStatus([System.Xml.Serialization.XmlElementAttribute("GetPresenceStatusRequest")] GetPresenceStatusRequest GetPresenceStatusRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetPresenceStatusEntryReply")]
        public GetPresenceStatusEntryReply getPresenceStatusEntry([System.Xml.Serialization.XmlElementAttribute("GetPresenceStatusEntryRequest")] GetPresenceStatusEntryRequest GetPresenceStatusEntryRequest) {
            object[] results = this.Invoke("getPresenceStatusEntry", new object[] {
                        GetPresenceStatusEntryRequest});
            return ((GetPresenceStatusEntryReply)(results[0]));
        }
        
        public void getPresenceStatusEntryAsync(GetPresenceStatusEntryRequest GetPresenceStatusEntryRequest) {
            this.getPresenceStatusEntryAsync(GetPresenceStatusEntryRequest, null);
        }
        
        public void getPresenceStatusEntryAsync(GetPresenceStatusEntryRequest GetPresenceStatusEntryRequest, object userState) {
            if ((this.getPresenceStatusEntryOperationCompleted == null)) {
                this.getPresenceStatusEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPresenceStatusEntryOperationCompleted);
            }
            this.InvokeAsync("getPresenceStatusEntry", new object[] {
                        GetPresenceStatusEntryRequest}, this.getPresenceStatusEntryOperationCompleted, userState);
        }
        
        private void OngetPresenceStatusEntryOperationCompleted(object arg) {
            if ((this.getPresenceStatusEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPresenceStatusEntryCompleted(this, new getPresenceStatusEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetPresenceUserStatusReply")]
        public SetPresenceUserStatusReply setPresenceUserStatus([System.Xml.Serialization.XmlElementAttribute("SetPresenceUserStatusRequest")] SetPresenceUserStatusRequest SetPresenceUserStatusRequest) {
            object[] results = this.Invoke("setPresenceUserStatus", new object[] {
                        SetPresenceUserStatusRequest});
            return ((SetPresenceUserStatusReply)(results[0]));
        }
        
        public void setPresenceUserStatusAsync(SetPresenceUserStatusRequest SetPresenceUserStatusRequest) {
            this.setPresenceUserStatusAsync(SetPresenceUserStatusRequest, null);
        }
        
        public void setPresenceUserStatusAsync(SetPresenceUserStatusRequest SetPresenceUserStatusRequest, object userState) {
            if ((this.setPresenceUserStatusOperationCompleted == null)) {
                this.setPresenceUserStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetPresenceUserStatusOperationCompleted);
            }
            this.InvokeAsync("setPresenceUserStatus", new object[] {
                        SetPresenceUserStatusRequest}, this.setPresenceUserStatusOperationCompleted, userState);
        }
        
        private void OnsetPresenceUserStatusOperationCompleted(object arg) {
            if ((this.setPresenceUserStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setPresenceUserStatusCompleted(this, new setPresenceUserStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SubscribeReply")]
        public SubscribeReply subscribe([System.Xml.Serialization.XmlElementAttribute("SubscribeRequest")] SubscribeRequest SubscribeRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("AcceptSubscriberReply")]
        public AcceptSubscriberReply acceptSubscription([System.Xml.Serialization.XmlElementAttribute("AcceptSubscriberRequest")] AcceptSubscriberRequest AcceptSubscriberRequest) {
            object[] results = this.Invoke("acceptSubscription", new object[] {
                        AcceptSubscriberRequest});
            return ((AcceptSubscriberReply)(results[0]));
        }
        
        public void acceptSubscriptionAsync(AcceptSubscriberRequest AcceptSubscriberRequest) {
            this.acceptSubscriptionAsync(AcceptSubscriberRequest, null);
        }
        
        public void acceptSubscriptionAsync(AcceptSubscriberRequest AcceptSubscriberRequest, object userState) {
            if ((this.acceptSubscriptionOperationCompleted == null)) {
                this.acceptSubscriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnacceptSubscriptionOperationCompleted);
            }
            this.InvokeAsync("acceptSubscription", new object[] {
                        AcceptSubscriberRequest}, this.acceptSubscriptionOperationCompleted, userState);
        }
        
        private void OnacceptSubscriptionOperationCompleted(object arg) {
            if ((this.acceptSubscriptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.acceptSubscriptionCompleted(this, new acceptSubscriptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RejectSubscriberReply")]
        public RejectSubscriberReply rejectSubscription([System.Xml.Serialization.XmlElementAttribute("RejectSubscriberRequest")] RejectSubscriberRequest RejectSubscriberRequest) {
            object[] results = this.Invoke("rejectSubscription", new object[] {
                        RejectSubscriberRequest});
            return ((RejectSubscriberReply)(results[0]));
        }
        
        public void rejectSubscriptionAsync(RejectSubscriberRequest RejectSubscriberRequest) {
            this.rejectSubscriptionAsync(RejectSubscriberRequest, null);
        }
        
        public void rejectSubscriptionAsync(RejectSubscriberRequest RejectSubscriberRequest, object userState) {
            if ((this.rejectSubscriptionOperationCompleted == null)) {
                this.rejectSubscriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrejectSubscriptionOperationCompleted);
            }
            this.InvokeAsync("rejectSubscription", new object[] {
                        RejectSubscriberRequest}, this.rejectSubscriptionOperationCompleted, userState);
        }
        
        private void OnrejectSubscriptionOperationCompleted(object arg) {
            if ((this.rejectSubscriptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rejectSubscriptionCompleted(this, new rejectSubscriptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddACLEntryReply")]
        public AddACLEntryReply addACLEntry([System.Xml.Serialization.XmlElementAttribute("AddACLEntryRequest")] AddACLEntryRequest AddACLEntryRequest) {
            object[] results = this.Invoke("addACLEntry", new object[] {
                        AddACLEntryRequest});
            return ((AddACLEntryReply)(results[0]));
        }
        
        public void addACLEntryAsync(AddACLEntryRequest AddACLEntryRequest) {
            this.addACLEntryAsync(AddACLEntryRequest, null);
        }
        
        public void addACLEntryAsync(AddACLEntryRequest AddACLEntryRequest, object userState) {
            if ((this.addACLEntryOperationCompleted == null)) {
                this.addACLEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddACLEntryOperationCompleted);
            }
            this.InvokeAsync("addACLEntry", new object[] {
                        AddACLEntryRequest}, this.addACLEntryOperationCompleted, userState);
        }
        
        private void OnaddACLEntryOperationCompleted(object arg) {
            if ((this.addACLEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addACLEntryCompleted(this, new addACLEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteACLEntryReply")]
        public DeleteACLEntryReply deleteACLEntry([System.Xml.Serialization.XmlElementAttribute("DeleteACLEntryRequest")] DeleteACLEntryRequest DeleteACLEntryRequest) {
            object[] results = this.Invoke("deleteACLEntry", new object[] {
                        DeleteACLEntryRequest});
            return ((DeleteACLEntryReply)(results[0]));
        }
        
        public void deleteACLEntryAsync(DeleteACLEntryRequest DeleteACLEntryRequest) {
            this.deleteACLEntryAsync(DeleteACLEntryRequest, null);
        }
        
        public void deleteACLEntryAsync(DeleteACLEntryRequest DeleteACLEntryRequest, object userState) {
            if ((this.deleteACLEntryOperationCompleted == null)) {
                this.deleteACLEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteACLEntryOperationCompleted);
            }
            this.InvokeAsync("deleteACLEntry", new object[] {
                        DeleteACLEntryRequest}, this.deleteACLEntryOperationCompleted, userState);
        }
        
        private void OndeleteACLEntryOperationCompleted(object arg) {
            if ((this.deleteACLEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteACLEntryCompleted(this, new deleteACLEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateACLEntryReply")]
        public UpdateACLEntryReply updateACLEntry([System.Xml.Serialization.XmlElementAttribute("UpdateACLEntryRequest")] UpdateACLEntryRequest UpdateACLEntryRequest) {
            object[] results = this.Invoke("updateACLEntry", new object[] {
                        UpdateACLEntryRequest});
            return ((UpdateACLEntryReply)(results[0]));
        }
        
        public void updateACLEntryAsync(UpdateACLEntryRequest UpdateACLEntryRequest) {
            this.updateACLEntryAsync(UpdateACLEntryRequest, null);
        }
        
        public void updateACLEntryAsync(UpdateACLEntryRequest UpdateACLEntryRequest, object userState) {
            if ((this.updateACLEntryOperationCompleted == null)) {
                this.updateACLEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateACLEntryOperationCompleted);
            }
            this.InvokeAsync("updateACLEntry", new object[] {
                        UpdateACLEntryRequest}, this.updateACLEntryOperationCompleted, userState);
        }
        
        private void OnupdateACLEntryOperationCompleted(object arg) {
            if ((this.updateACLEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateACLEntryCompleted(this, new updateACLEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetACLEntryReply")]
        public GetACLEntryReply getACLEntry([System.Xml.Serialization.XmlElementAttribute("GetACLEntryRequest")] GetACLEntryRequest GetACLEntryRequest) {
            object[] results = this.Invoke("getACLEntry", new object[] {
                        GetACLEntryRequest});
            return ((GetACLEntryReply)(results[0]));
        }
        
        public void getACLEntryAsync(GetACLEntryRequest GetACLEntryRequest) {
            this.getACLEntryAsync(GetACLEntryRequest, null);
        }
        
        public void getACLEntryAsync(GetACLEntryRequest GetACLEntryRequest, object userState) {
            if ((this.getACLEntryOperationCompleted == null)) {
                this.getACLEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetACLEntryOperationCompleted);
            }
            this.InvokeAsync("getACLEntry", new object[] {
                        GetACLEntryRequest}, this.getACLEntryOperationCompleted, userState);
        }
        
        private void OngetACLEntryOperationCompleted(object arg) {
            if ((this.getACLEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getACLEntryCompleted(this, new getACLEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetACLReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public PresenceACLInfo[] getACL([System.Xml.Serialization.XmlElementAttribute("GetACLRequest")] GetACLRequest GetACLRequest) {
            object[] results = this.Invoke("getACL", new object[] {
                        GetACLRequest});
            return ((PresenceACLInfo[])(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetACLReply")]
        public SetACLReply setACL([System.Xml.Serialization.XmlElementAttribute("SetACLRequest")] SetACLRequest SetACLRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetSubscriptionPermissionListReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("permissions", IsNullable=false)]
        public SubscriptionTypeTable[] getSubscriptionPermissionList([System.Xml.Serialization.XmlElementAttribute("GetSubscriptionPermissionListRequest")] GetSubscriptionPermissionListRequest GetSubscriptionPermissionListRequest) {
            object[] results = this.Invoke("getSubscriptionPermissionList", new object[] {
                        GetSubscriptionPermissionListRequest});
            return ((SubscriptionTypeTable[])(results[0]));
        }
        
        public void getSubscriptionPermissionListAsync(GetSubscriptionPermissionListRequest GetSubscriptionPermissionListRequest) {
            this.getSubscriptionPermissionListAsync(GetSubscriptionPermissionListRequest, null);
        }
        
        public void getSubscriptionPermissionListAsync(GetSubscriptionPermissionListRequest GetSubscriptionPermissionListRequest, object userState) {
            if ((this.getSubscriptionPermissionListOperationCompleted == null)) {
                this.getSubscriptionPermissionListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubscriptionPermissionListOperationCompleted);
            }
            this.InvokeAsync("getSubscriptionPermissionList", new object[] {
                        GetSubscriptionPermissionListRequest}, this.getSubscriptionPermissionListOperationCompleted, userState);
        }
        
        private void OngetSubscriptionPermissionListOperationCompleted(object arg) {
            if ((this.getSubscriptionPermissionListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSubscriptionPermissionListCompleted(this, new getSubscriptionPermissionListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("QuerySubscriptionListReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("subscriptionList", IsNullable=false)]
        public string[] querySubscriptionList([System.Xml.Serialization.XmlElementAttribute("QuerySubscriptionListRequest")] QuerySubscriptionListRequest QuerySubscriptionListRequest) {
            object[] results = this.Invoke("querySubscriptionList", new object[] {
                        QuerySubscriptionListRequest});
            return ((string[])(results[0]));
        }
        
        public void querySubscriptionListAsync(QuerySubscriptionListRequest QuerySubscriptionListRequest) {
            this.querySubscriptionListAsync(QuerySubscriptionListRequest, null);
        }
        
        public void querySubscriptionListAsync(QuerySubscriptionListRequest QuerySubscriptionListRequest, object userState) {
            if ((this.querySubscriptionListOperationCompleted == null)) {
                this.querySubscriptionListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnquerySubscriptionListOperationCompleted);
            }
            this.InvokeAsync("querySubscriptionList", new object[] {
                        QuerySubscriptionListRequest}, this.querySubscriptionListOperationCompleted, userState);
        }
        
        private void OnquerySubscriptionListOperationCompleted(object arg) {
            if ((this.querySubscriptionListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.querySubscriptionListCompleted(this, new querySubscriptionListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("QuerySubscriberListReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("subscriberList", IsNullable=false)]
        public PresenceSubscriberPermission[] querySubscriberList([System.Xml.Serialization.XmlElementAttribute("QuerySubscriberListRequest")] QuerySubscriberListRequest QuerySubscriberListRequest) {
            object[] results = this.Invoke("querySubscriberList", new object[] {
                        QuerySubscriberListRequest});
            return ((PresenceSubscriberPermission[])(results[0]));
        }
        
        public void querySubscriberListAsync(QuerySubscriberListRequest QuerySubscriberListRequest) {
            this.querySubscriberListAsync(QuerySubscriberListRequest, null);
        }
        
        public void querySubscriberListAsync(QuerySubscriberListRequest QuerySubscriberListRequest, object userState) {
            if ((this.querySubscriberListOperationCompleted == null)) {
                this.querySubscriberListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnquerySubscriberListOperationCompleted);
            }
            this.InvokeAsync("querySubscriberList", new object[] {
                        QuerySubscriberListRequest}, this.querySubscriberListOperationCompleted, userState);
        }
        
        private void OnquerySubscriberListOperationCompleted(object arg) {
            if ((this.querySubscriberListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.querySubscriberListCompleted(this, new querySubscriberListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UnsubscribeReply")]
        public UnsubscribeReply unsubscribe([System.Xml.Serialization.XmlElementAttribute("UnsubscribeRequest")] UnsubscribeRequest UnsubscribeRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetUserPresenceStatusReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("userPresenceStatusList", IsNullable=false)]
        public PresenceUserStatus[] getUserPresenceStatus([System.Xml.Serialization.XmlElementAttribute("GetUserPresenceStatusRequest")] GetUserPresenceStatusRequest GetUserPresenceStatusRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetAggMediaPresenceStatusReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("aggMediaPresenceStatusList", IsNullable=false)]
        public PresenceAggMediaStatus[] getAggMediaPresenceStatus([System.Xml.Serialization.XmlElementAttribute("GetAggMediaPresenceStatusRequest")] GetAggMediaPresenceStatusRequest GetAggMediaPresenceStatusRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetResponsibilityForUserIdReply")]
        public GetResponsibilityForUserIdReply getResponsibilityForUserId([System.Xml.Serialization.XmlElementAttribute("GetResponsibilityForUserIdRequest")] GetResponsibilityForUserIdRequest GetResponsibilityForUserIdRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSametimeDeploymentModeReply")]
        public GetSametimeDeploymentModeReply getSametimeDeploymentMode([System.Xml.Serialization.XmlElementAttribute("GetSametimeDeploymentModeRequest")] GetSametimeDeploymentModeRequest GetSametimeDeploymentModeRequest) {
            object[] results = this.Invoke("getSametimeDeploymentMode", new object[] {
                        GetSametimeDeploymentModeRequest});
            return ((GetSametimeDeploymentModeReply)(results[0]));
        }
        
        public void getSametimeDeploymentModeAsync(GetSametimeDeploymentModeRequest GetSametimeDeploymentModeRequest) {
            this.getSametimeDeploymentModeAsync(GetSametimeDeploymentModeRequest, null);
        }
        
        public void getSametimeDeploymentModeAsync(GetSametimeDeploymentModeRequest GetSametimeDeploymentModeRequest, object userState) {
            if ((this.getSametimeDeploymentModeOperationCompleted == null)) {
                this.getSametimeDeploymentModeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSametimeDeploymentModeOperationCompleted);
            }
            this.InvokeAsync("getSametimeDeploymentMode", new object[] {
                        GetSametimeDeploymentModeRequest}, this.getSametimeDeploymentModeOperationCompleted, userState);
        }
        
        private void OngetSametimeDeploymentModeOperationCompleted(object arg) {
            if ((this.getSametimeDeploymentModeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSametimeDeploymentModeCompleted(this, new getSametimeDeploymentModeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetAggMediaPresenceStatusEntryReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("aggMediaPresenceStatusList", IsNullable=false)]
        public PresenceAggMediaStatus[] getAggMediaPresenceStatusEntry([System.Xml.Serialization.XmlElementAttribute("GetAggMediaPresenceStatusEntryRequest")] GetAggMediaPresenceStatusEntryRequest GetAggMediaPresenceStatusEntryRequest) {
            object[] results = this.Invoke("getAggMediaPresenceStatusEntry", new object[] {
                        GetAggMediaPresenceStatusEntryRequest});
            return ((PresenceAggMediaStatus[])(results[0]));
        }
        
        public void getAggMediaPresenceStatusEntryAsync(GetAggMediaPresenceStatusEntryRequest GetAggMediaPresenceStatusEntryRequest) {
            this.getAggMediaPresenceStatusEntryAsync(GetAggMediaPresenceStatusEntryRequest, null);
        }
        
        public void getAggMediaPresenceStatusEntryAsync(GetAggMediaPresenceStatusEntryRequest GetAggMediaPresenceStatusEntryRequest, object userState) {
            if ((this.getAggMediaPresenceStatusEntryOperationCompleted == null)) {
                this.getAggMediaPresenceStatusEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAggMediaPresenceStatusEntryOperationCompleted);
            }
            this.InvokeAsync("getAggMediaPresenceStatusEntry", new object[] {
                        GetAggMediaPresenceStatusEntryRequest}, this.getAggMediaPresenceStatusEntryOperationCompleted, userState);
        }
        
        private void OngetAggMediaPresenceStatusEntryOperationCompleted(object arg) {
            if ((this.getAggMediaPresenceStatusEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAggMediaPresenceStatusEntryCompleted(this, new getAggMediaPresenceStatusEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetUserPresenceStatusEntryReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("userPresenceStatusList", IsNullable=false)]
        public PresenceUserStatus[] getUserPresenceStatusEntry([System.Xml.Serialization.XmlElementAttribute("GetUserPresenceStatusEntryRequest")] GetUserPresenceStatusEntryRequest GetUserPresenceStatusEntryRequest) {
            object[] results = this.Invoke("getUserPresenceStatusEntry", new object[] {
                        GetUserPresenceStatusEntryRequest});
            return ((PresenceUserStatus[])(results[0]));
        }
        
        public void getUserPresenceStatusEntryAsync(GetUserPresenceStatusEntryRequest GetUserPresenceStatusEntryRequest) {
            this.getUserPresenceStatusEntryAsync(GetUserPresenceStatusEntryRequest, null);
        }
        
        public void getUserPresenceStatusEntryAsync(GetUserPresenceStatusEntryRequest GetUserPresenceStatusEntryRequest, object userState) {
            if ((this.getUserPresenceStatusEntryOperationCompleted == null)) {
                this.getUserPresenceStatusEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserPresenceStatusEntryOperationCompleted);
            }
            this.InvokeAsync("getUserPresenceStatusEntry", new object[] {
                        GetUserPresenceStatusEntryRequest}, this.getUserPresenceStatusEntryOperationCompleted, userState);
        }
        
        private void OngetUserPresenceStatusEntryOperationCompleted(object arg) {
            if ((this.getUserPresenceStatusEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUserPresenceStatusEntryCompleted(this, new getUserPresenceStatusEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("SubscribeAllReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("presenceACLInfo", IsNullable=false)]
        public PresenceACLInfo[] subscribeAll([System.Xml.Serialization.XmlElementAttribute("SubscribeAllRequest")] SubscribeAllRequest SubscribeAllRequest) {
            object[] results = this.Invoke("subscribeAll", new object[] {
                        SubscribeAllRequest});
            return ((PresenceACLInfo[])(results[0]));
        }
        
        public void subscribeAllAsync(SubscribeAllRequest SubscribeAllRequest) {
            this.subscribeAllAsync(SubscribeAllRequest, null);
        }
        
        public void subscribeAllAsync(SubscribeAllRequest SubscribeAllRequest, object userState) {
            if ((this.subscribeAllOperationCompleted == null)) {
                this.subscribeAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsubscribeAllOperationCompleted);
            }
            this.InvokeAsync("subscribeAll", new object[] {
                        SubscribeAllRequest}, this.subscribeAllOperationCompleted, userState);
        }
        
        private void OnsubscribeAllOperationCompleted(object arg) {
            if ((this.subscribeAllCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.subscribeAllCompleted(this, new subscribeAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetNumActiveCallsMaxReply")]
        public SetNumActiveCallsMaxReply setNumActiveCallsMax([System.Xml.Serialization.XmlElementAttribute("SetNumActiveCallsMaxRequest")] SetNumActiveCallsMaxRequest SetNumActiveCallsMaxRequest) {
            object[] results = this.Invoke("setNumActiveCallsMax", new object[] {
                        SetNumActiveCallsMaxRequest});
            return ((SetNumActiveCallsMaxReply)(results[0]));
        }
        
        public void setNumActiveCallsMaxAsync(SetNumActiveCallsMaxRequest SetNumActiveCallsMaxRequest) {
            this.setNumActiveCallsMaxAsync(SetNumActiveCallsMaxRequest, null);
        }
        
        public void setNumActiveCallsMaxAsync(SetNumActiveCallsMaxRequest SetNumActiveCallsMaxRequest, object userState) {
            if ((this.setNumActiveCallsMaxOperationCompleted == null)) {
                this.setNumActiveCallsMaxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetNumActiveCallsMaxOperationCompleted);
            }
            this.InvokeAsync("setNumActiveCallsMax", new object[] {
                        SetNumActiveCallsMaxRequest}, this.setNumActiveCallsMaxOperationCompleted, userState);
        }
        
        private void OnsetNumActiveCallsMaxOperationCompleted(object arg) {
            if ((this.setNumActiveCallsMaxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setNumActiveCallsMaxCompleted(this, new setNumActiveCallsMaxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetNumActiveCallsMaxReply")]
        public GetNumActiveCallsMaxReply getNumActiveCallsMax([System.Xml.Serialization.XmlElementAttribute("GetNumActiveCallsMaxRequest")] GetNumActiveCallsMaxRequest GetNumActiveCallsMaxRequest) {
            object[] results = this.Invoke("getNumActiveCallsMax", new object[] {
                        GetNumActiveCallsMaxRequest});
            return ((GetNumActiveCallsMaxReply)(results[0]));
        }
        
        public void getNumActiveCallsMaxAsync(GetNumActiveCallsMaxRequest GetNumActiveCallsMaxRequest) {
            this.getNumActiveCallsMaxAsync(GetNumActiveCallsMaxRequest, null);
        }
        
        public void getNumActiveCallsMaxAsync(GetNumActiveCallsMaxRequest GetNumActiveCallsMaxRequest, object userState) {
            if ((this.getNumActiveCallsMaxOperationCompleted == null)) {
                this.getNumActiveCallsMaxOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetNumActiveCallsMaxOperationCompleted);
            }
            this.InvokeAsync("getNumActiveCallsMax", new object[] {
                        GetNumActiveCallsMaxRequest}, this.getNumActiveCallsMaxOperationCompleted, userState);
        }
        
        private void OngetNumActiveCallsMaxOperationCompleted(object arg) {
            if ((this.getNumActiveCallsMaxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getNumActiveCallsMaxCompleted(this, new getNumActiveCallsMaxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDefaultPresenceStatusReply")]
        public GetDefaultPresenceStatusReply getDefaultPresenceStatus([System.Xml.Serialization.XmlElementAttribute("GetDefaultPresenceStatusRequest")] GetDefaultPresenceStatusRequest GetDefaultPresenceStatusRequest) {
            object[] results = this.Invoke("getDefaultPresenceStatus", new object[] {
                        GetDefaultPresenceStatusRequest});
            return ((GetDefaultPresenceStatusReply)(results[0]));
        }
        
        public void getDefaultPresenceStatusAsync(GetDefaultPresenceStatusRequest GetDefaultPresenceStatusRequest) {
            this.getDefaultPresenceStatusAsync(GetDefaultPresenceStatusRequest, null);
        }
        
        public void getDefaultPresenceStatusAsync(GetDefaultPresenceStatusRequest GetDefaultPresenceStatusRequest, object userState) {
            if ((this.getDefaultPresenceStatusOperationCompleted == null)) {
                this.getDefaultPresenceStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDefaultPresenceStatusOperationCompleted);
            }
            this.InvokeAsync("getDefaultPresenceStatus", new object[] {
                        GetDefaultPresenceStatusRequest}, this.getDefaultPresenceStatusOperationCompleted, userState);
        }
        
        private void OngetDefaultPresenceStatusOperationCompleted(object arg) {
            if ((this.getDefaultPresenceStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDefaultPresenceStatusCompleted(this, new getDefaultPresenceStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDefaultAggMediaPresenceStatusReply")]
        public GetDefaultAggMediaPresenceStatusReply getDefaultAggMediaPresenceStatus([System.Xml.Serialization.XmlElementAttribute("GetDefaultAggMediaPresenceStatusRequest")] GetDefaultAggMediaPresenceStatusRequest GetDefaultAggMediaPresenceStatusRequest) {
            object[] results = this.Invoke("getDefaultAggMediaPresenceStatus", new object[] {
                        GetDefaultAggMediaPresenceStatusRequest});
            return ((GetDefaultAggMediaPresenceStatusReply)(results[0]));
        }
        
        public void getDefaultAggMediaPresenceStatusAsync(GetDefaultAggMediaPresenceStatusRequest GetDefaultAggMediaPresenceStatusRequest) {
            this.getDefaultAggMediaPresenceStatusAsync(GetDefaultAggMediaPresenceStatusRequest, null);
        }
        
        public void getDefaultAggMediaPresenceStatusAsync(GetDefaultAggMediaPresenceStatusRequest GetDefaultAggMediaPresenceStatusRequest, object userState) {
            if ((this.getDefaultAggMediaPresenceStatusOperationCompleted == null)) {
                this.getDefaultAggMediaPresenceStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDefaultAggMediaPresenceStatusOperationCompleted);
            }
            this.InvokeAsync("getDefaultAggMediaPresenceStatus", new object[] {
                        GetDefaultAggMediaPresenceStatusRequest}, this.getDefaultAggMediaPresenceStatusOperationCompleted, userState);
        }
        
        private void OngetDefaultAggMediaPresenceStatusOperationCompleted(object arg) {
            if ((this.getDefaultAggMediaPresenceStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDefaultAggMediaPresenceStatusCompleted(this, new getDefaultAggMediaPresenceStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserPreferenceMaxCallsReply")]
        public GetUserPreferenceMaxCallsReply getUserPreferenceMaxCalls([System.Xml.Serialization.XmlElementAttribute("GetUserPreferenceMaxCallsRequest")] GetUserPreferenceMaxCallsRequest GetUserPreferenceMaxCallsRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetUserPreferenceMaxCallsReply")]
        public SetUserPreferenceMaxCallsReply setUserPreferenceMaxCalls([System.Xml.Serialization.XmlElementAttribute("SetUserPreferenceMaxCallsRequest")] SetUserPreferenceMaxCallsRequest SetUserPreferenceMaxCallsRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserPreferenceReciprocateReply")]
        public GetUserPreferenceReciprocateReply getUserPreferenceReciprocate([System.Xml.Serialization.XmlElementAttribute("GetUserPreferenceReciprocateRequest")] GetUserPreferenceReciprocateRequest GetUserPreferenceReciprocateRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetUserPreferenceReciprocateReply")]
        public SetUserPreferenceReciprocateReply setUserPreferenceReciprocate([System.Xml.Serialization.XmlElementAttribute("SetUserPreferenceReciprocateRequest")] SetUserPreferenceReciprocateRequest SetUserPreferenceReciprocateRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("BlockSubscriberReply")]
        public BlockSubscriberReply blockSubscription([System.Xml.Serialization.XmlElementAttribute("BlockSubscriberRequest")] BlockSubscriberRequest BlockSubscriberRequest) {
            object[] results = this.Invoke("blockSubscription", new object[] {
                        BlockSubscriberRequest});
            return ((BlockSubscriberReply)(results[0]));
        }
        
        public void blockSubscriptionAsync(BlockSubscriberRequest BlockSubscriberRequest) {
            this.blockSubscriptionAsync(BlockSubscriberRequest, null);
        }
        
        public void blockSubscriptionAsync(BlockSubscriberRequest BlockSubscriberRequest, object userState) {
            if ((this.blockSubscriptionOperationCompleted == null)) {
                this.blockSubscriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnblockSubscriptionOperationCompleted);
            }
            this.InvokeAsync("blockSubscription", new object[] {
                        BlockSubscriberRequest}, this.blockSubscriptionOperationCompleted, userState);
        }
        
        private void OnblockSubscriptionOperationCompleted(object arg) {
            if ((this.blockSubscriptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.blockSubscriptionCompleted(this, new blockSubscriptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetUserFreeFormNoteReply")]
        public SetUserFreeFormNoteReply setUserFreeFormNote([System.Xml.Serialization.XmlElementAttribute("SetUserFreeFormNoteRequest")] SetUserFreeFormNoteRequest SetUserFreeFormNoteRequest) {
            object[] results = this.Invoke("setUserFreeFormNote", new object[] {
                        SetUserFreeFormNoteRequest});
            return ((SetUserFreeFormNoteReply)(results[0]));
        }
        
        public void setUserFreeFormNoteAsync(SetUserFreeFormNoteRequest SetUserFreeFormNoteRequest) {
            this.setUserFreeFormNoteAsync(SetUserFreeFormNoteRequest, null);
        }
        
        public void setUserFreeFormNoteAsync(SetUserFreeFormNoteRequest SetUserFreeFormNoteRequest, object userState) {
            if ((this.setUserFreeFormNoteOperationCompleted == null)) {
                this.setUserFreeFormNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetUserFreeFormNoteOperationCompleted);
            }
            this.InvokeAsync("setUserFreeFormNote", new object[] {
                        SetUserFreeFormNoteRequest}, this.setUserFreeFormNoteOperationCompleted, userState);
        }
        
        private void OnsetUserFreeFormNoteOperationCompleted(object arg) {
            if ((this.setUserFreeFormNoteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setUserFreeFormNoteCompleted(this, new setUserFreeFormNoteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserFreeFormNoteReply")]
        public GetUserFreeFormNoteReply getUserFreeFormNote([System.Xml.Serialization.XmlElementAttribute("GetUserFreeFormNoteRequest")] GetUserFreeFormNoteRequest GetUserFreeFormNoteRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("OverrideUserFreeFormNoteReply")]
        public OverrideUserFreeFormNoteReply overrideUserFreeFormNote([System.Xml.Serialization.XmlElementAttribute("OverrideUserFreeFormNoteRequest")] OverrideUserFreeFormNoteRequest OverrideUserFreeFormNoteRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ClearUserFreeFormNoteReply")]
        public ClearUserFreeFormNoteReply clearUserFreeFormNote([System.Xml.Serialization.XmlElementAttribute("ClearUserFreeFormNoteRequest")] ClearUserFreeFormNoteRequest ClearUserFreeFormNoteRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetUserTimeZoneReply")]
        public SetUserTimeZoneReply setUserTimeZone([System.Xml.Serialization.XmlElementAttribute("SetUserTimeZoneRequest")] SetUserTimeZoneRequest SetUserTimeZoneRequest) {
            object[] results = this.Invoke("setUserTimeZone", new object[] {
                        SetUserTimeZoneRequest});
            return ((SetUserTimeZoneReply)(results[0]));
        }
        
        public void setUserTimeZoneAsync(SetUserTimeZoneRequest SetUserTimeZoneRequest) {
            this.setUserTimeZoneAsync(SetUserTimeZoneRequest, null);
        }
        
        public void setUserTimeZoneAsync(SetUserTimeZoneRequest SetUserTimeZoneRequest, object userState) {
            if ((this.setUserTimeZoneOperationCompleted == null)) {
                this.setUserTimeZoneOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetUserTimeZoneOperationCompleted);
            }
            this.InvokeAsync("setUserTimeZone", new object[] {
                        SetUserTimeZoneRequest}, this.setUserTimeZoneOperationCompleted, userState);
        }
        
        private void OnsetUserTimeZoneOperationCompleted(object arg) {
            if ((this.setUserTimeZoneCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setUserTimeZoneCompleted(this, new setUserTimeZoneCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserTimeZoneReply")]
        public GetUserTimeZoneReply getUserTimeZone([System.Xml.Serialization.XmlElementAttribute("GetUserTimeZoneRequest")] GetUserTimeZoneRequest GetUserTimeZoneRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("OverrideUserTimeZoneReply")]
        public OverrideUserTimeZoneReply overrideUserTimeZone([System.Xml.Serialization.XmlElementAttribute("OverrideUserTimeZoneRequest")] OverrideUserTimeZoneRequest OverrideUserTimeZoneRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ClearUserTimeZoneReply")]
        public ClearUserTimeZoneReply clearUserTimeZone([System.Xml.Serialization.XmlElementAttribute("ClearUserTimeZoneRequest")] ClearUserTimeZoneRequest ClearUserTimeZoneRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetUserLocationReply")]
        public SetUserLocationReply setUserLocation([System.Xml.Serialization.XmlElementAttribute("SetUserLocationRequest")] SetUserLocationRequest SetUserLocationRequest) {
            object[] results = this.Invoke("setUserLocation", new object[] {
                        SetUserLocationRequest});
            return ((SetUserLocationReply)(results[0]));
        }
        
        public void setUserLocationAsync(SetUserLocationRequest SetUserLocationRequest) {
            this.setUserLocationAsync(SetUserLocationRequest, null);
        }
        
        public void setUserLocationAsync(SetUserLocationRequest SetUserLocationRequest, object userState) {
            if ((this.setUserLocationOperationCompleted == null)) {
                this.setUserLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetUserLocationOperationCompleted);
            }
            this.InvokeAsync("setUserLocation", new object[] {
                        SetUserLocationRequest}, this.setUserLocationOperationCompleted, userState);
        }
        
        private void OnsetUserLocationOperationCompleted(object arg) {
            if ((this.setUserLocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setUserLocationCompleted(this, new setUserLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserLocationReply")]
        public GetUserLocationReply getUserLocation([System.Xml.Serialization.XmlElementAttribute("GetUserLocationRequest")] GetUserLocationRequest GetUserLocationRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("OverrideUserLocationReply")]
        public OverrideUserLocationReply overrideUserLocation([System.Xml.Serialization.XmlElementAttribute("OverrideUserLocationRequest")] OverrideUserLocationRequest OverrideUserLocationRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ClearUserLocationReply")]
        public ClearUserLocationReply clearUserLocation([System.Xml.Serialization.XmlElementAttribute("ClearUserLocationRequest")] ClearUserLocationRequest ClearUserLocationRequest) {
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetACLPreferenceReply")]
        public SetACLPreferenceReply setACLPreference([System.Xml.Serialization.XmlElementAttribute("SetACLPreferenceRequest")] SetACLPreferenceRequest SetACLPreferenceRequest) {
            object[] results = this.Invoke("setACLPreference", new object[] {
                        SetACLPreferenceRequest});
            return ((SetACLPreferenceReply)(results[0]));
        }
        
        public void setACLPreferenceAsync(SetACLPreferenceRequest SetACLPreferenceRequest) {
            this.setACLPreferenceAsync(SetACLPreferenceRequest, null);
        }
        
        public void setACLPreferenceAsync(SetACLPreferenceRequest SetACLPreferenceRequest, object userState) {
            if ((this.setACLPreferenceOperationCompleted == null)) {
                this.setACLPreferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetACLPreferenceOperationCompleted);
            }
            this.InvokeAsync("setACLPreference", new object[] {
                        SetACLPreferenceRequest}, this.setACLPreferenceOperationCompleted, userState);
        }
        
        private void OnsetACLPreferenceOperationCompleted(object arg) {
            if ((this.setACLPreferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setACLPreferenceCompleted(this, new setACLPreferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetACLPreferenceReply")]
        public GetACLPreferenceReply getACLPreference([System.Xml.Serialization.XmlElementAttribute("GetACLPreferenceRequest")] GetACLPreferenceRequest GetACLPreferenceRequest) {
            object[] results = this.Invoke("getACLPreference", new object[] {
                        GetACLPreferenceRequest});
            return ((GetACLPreferenceReply)(results[0]));
        }
        
        public void getACLPreferenceAsync(GetACLPreferenceRequest GetACLPreferenceRequest) {
            this.getACLPreferenceAsync(GetACLPreferenceRequest, null);
        }
        
        public void getACLPreferenceAsync(GetACLPreferenceRequest GetACLPreferenceRequest, object userState) {
            if ((this.getACLPreferenceOperationCompleted == null)) {
                this.getACLPreferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetACLPreferenceOperationCompleted);
            }
            this.InvokeAsync("getACLPreference", new object[] {
                        GetACLPreferenceRequest}, this.getACLPreferenceOperationCompleted, userState);
        }
        
        private void OngetACLPreferenceOperationCompleted(object arg) {
            if ((this.getACLPreferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getACLPreferenceCompleted(this, new getACLPreferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetOverrideUserFreeFormNoteReply")]
        public GetOverrideUserFreeFormNoteReply getOverrideUserFreeFormNote([System.Xml.Serialization.XmlElementAttribute("GetOverrideUserFreeFormNoteRequest")] GetOverrideUserFreeFormNoteRequest GetOverrideUserFreeFormNoteRequest) {
            object[] results = this.Invoke("getOverrideUserFreeFormNote", new object[] {
                        GetOverrideUserFreeFormNoteRequest});
            return ((GetOverrideUserFreeFormNoteReply)(results[0]));
        }
        
        public void getOverrideUserFreeFormNoteAsync(GetOverrideUserFreeFormNoteRequest GetOverrideUserFreeFormNoteRequest) {
            this.getOverrideUserFreeFormNoteAsync(GetOverrideUserFreeFormNoteRequest, null);
        }
        
        public void getOverrideUserFreeFormNoteAsync(GetOverrideUserFreeFormNoteRequest GetOverrideUserFreeFormNoteRequest, object userState) {
            if ((this.getOverrideUserFreeFormNoteOperationCompleted == null)) {
                this.getOverrideUserFreeFormNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetOverrideUserFreeFormNoteOperationCompleted);
            }
            this.InvokeAsync("getOverrideUserFreeFormNote", new object[] {
                        GetOverrideUserFreeFormNoteRequest}, this.getOverrideUserFreeFormNoteOperationCompleted, userState);
        }
        
        private void OngetOverrideUserFreeFormNoteOperationCompleted(object arg) {
            if ((this.getOverrideUserFreeFormNoteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOverrideUserFreeFormNoteCompleted(this, new getOverrideUserFreeFormNoteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetOverrideUserTimeZoneReply")]
        public GetOverrideUserTimeZoneReply getOverrideUserTimeZone([System.Xml.Serialization.XmlElementAttribute("GetOverrideUserTimeZoneRequest")] GetOverrideUserTimeZoneRequest GetOverrideUserTimeZoneRequest) {
            object[] results = this.Invoke("getOverrideUserTimeZone", new object[] {
                        GetOverrideUserTimeZoneRequest});
            return ((GetOverrideUserTimeZoneReply)(results[0]));
        }
        
        public void getOverrideUserTimeZoneAsync(GetOverrideUserTimeZoneRequest GetOverrideUserTimeZoneRequest) {
            this.getOverrideUserTimeZoneAsync(GetOverrideUserTimeZoneRequest, null);
        }
        
        public void getOverrideUserTimeZoneAsync(GetOverrideUserTimeZoneRequest GetOverrideUserTimeZoneRequest, object userState) {
            if ((this.getOverrideUserTimeZoneOperationCompleted == null)) {
                this.getOverrideUserTimeZoneOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetOverrideUserTimeZoneOperationCompleted);
            }
            this.InvokeAsync("getOverrideUserTimeZone", new object[] {
                        GetOverrideUserTimeZoneRequest}, this.getOverrideUserTimeZoneOperationCompleted, userState);
        }
        
        private void OngetOverrideUserTimeZoneOperationCompleted(object arg) {
            if ((this.getOverrideUserTimeZoneCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOverrideUserTimeZoneCompleted(this, new getOverrideUserTimeZoneCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetOverrideUserLocationReply")]
        public GetOverrideUserLocationReply getOverrideUserLocation([System.Xml.Serialization.XmlElementAttribute("GetOverrideUserLocationRequest")] GetOverrideUserLocationRequest GetOverrideUserLocationRequest) {
            object[] results = this.Invoke("getOverrideUserLocation", new object[] {
                        GetOverrideUserLocationRequest});
            return ((GetOverrideUserLocationReply)(results[0]));
        }
        
        public void getOverrideUserLocationAsync(GetOverrideUserLocationRequest GetOverrideUserLocationRequest) {
            this.getOverrideUserLocationAsync(GetOverrideUserLocationRequest, null);
        }
        
        public void getOverrideUserLocationAsync(GetOverrideUserLocationRequest GetOverrideUserLocationRequest, object userState) {
            if ((this.getOverrideUserLocationOperationCompleted == null)) {
                this.getOverrideUserLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetOverrideUserLocationOperationCompleted);
            }
            this.InvokeAsync("getOverrideUserLocation", new object[] {
                        GetOverrideUserLocationRequest}, this.getOverrideUserLocationOperationCompleted, userState);
        }
        
        private void OngetOverrideUserLocationOperationCompleted(object arg) {
            if ((this.getOverrideUserLocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOverrideUserLocationCompleted(this, new getOverrideUserLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/presence/generated/interf", ResponseNamespace="http://symphonia.siemens.com/presence/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetUserPresenceStatusListReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("list", IsNullable=false)]
        public int[] getUserPresenceStatusList([System.Xml.Serialization.XmlElementAttribute("GetUserPresenceStatusListRequest")] GetUserPresenceStatusListRequest GetUserPresenceStatusListRequest) {
            object[] results = this.Invoke("getUserPresenceStatusList", new object[] {
                        GetUserPresenceStatusListRequest});
            return ((int[])(results[0]));
        }
        
        public void getUserPresenceStatusListAsync(GetUserPresenceStatusListRequest GetUserPresenceStatusListRequest) {
            this.getUserPresenceStatusListAsync(GetUserPresenceStatusListRequest, null);
        }
        
        public void getUserPresenceStatusListAsync(GetUserPresenceStatusListRequest GetUserPresenceStatusListRequest, object userState) {
            if ((this.getUserPresenceStatusListOperationCompleted == null)) {
                this.getUserPresenceStatusListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserPresenceStatusListOperationCompleted);
            }
            this.InvokeAsync("getUserPresenceStatusList", new object[] {
                        GetUserPresenceStatusListRequest}, this.getUserPresenceStatusListOperationCompleted, userState);
        }
        
        private void OngetUserPresenceStatusListOperationCompleted(object arg) {
            if ((this.getUserPresenceStatusListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUserPresenceStatusListCompleted(this, new getUserPresenceStatusListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
