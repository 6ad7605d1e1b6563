namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="VirtualConferenceController_Binding", Namespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf")]
    public class VirtualConferenceController_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback unmuteParticipantOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateCredentialsOperationCompleted;
        
        private System.Threading.SendOrPostCallback saveConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback unlockConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback muteConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback unmuteConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback addParticipantOperationCompleted;
        
        private System.Threading.SendOrPostCallback removeParticipantOperationCompleted;
        
        private System.Threading.SendOrPostCallback addConferenceUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback createConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteConferenceUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback dialConferenceUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback addVoiceConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferencesForTCSPIOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferencesForUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferenceUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback saveConferenceAttributeOperationCompleted;
        
        private System.Threading.SendOrPostCallback saveConferenceUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback saveConferenceUserRoleOperationCompleted;
        
        private System.Threading.SendOrPostCallback saveVoiceConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback saveWebConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback modifyWebConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteWebConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback startConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback startConferenceWithMediaOperationCompleted;
        
        private System.Threading.SendOrPostCallback terminateConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback lockConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback muteParticipantOperationCompleted;
        
        private System.Threading.SendOrPostCallback addWebConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getListofParticipantsOperationCompleted;
        
        private System.Threading.SendOrPostCallback createVirtualConferenceFromTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback replaceVirtualConferenceTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback tcspiMuteParticipantOperationCompleted;
        
        private System.Threading.SendOrPostCallback regenerateAccessCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback tcspiUnmuteParticipantOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConfiguredWebConnectorsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getWebConferenceConnectorTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback createWebConferenceConnectorConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback saveWebConferenceConnectorConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteWebConferenceConnectorConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback startConferenceFromVoicePortalOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferencingDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback encryptAndSaveSametimeUserPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback tcspiAssociateConferenceUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback createWebConferenceUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback modifyWebConferenceUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteWebConferenceUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback getWebConferenceUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback startConferenceVoiceOnlyOperationCompleted;
        
        private System.Threading.SendOrPostCallback getWebConnectorUserPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback setWebConnectorUserPropertiesOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;
        
        public VirtualConferenceController_Service() {
            this.Url = Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_VirtualConferenceControllerWebService_VirtualConferenceController_Service;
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
        
        public event unmuteParticipantCompletedEventHandler unmuteParticipantCompleted;
        
        public event updateCredentialsCompletedEventHandler updateCredentialsCompleted;
        
        public event saveConferenceCompletedEventHandler saveConferenceCompleted;
        
        public event unlockConferenceCompletedEventHandler unlockConferenceCompleted;
        
        public event muteConferenceCompletedEventHandler muteConferenceCompleted;
        
        public event unmuteConferenceCompletedEventHandler unmuteConferenceCompleted;
        
        public event addParticipantCompletedEventHandler addParticipantCompleted;
        
        public event removeParticipantCompletedEventHandler removeParticipantCompleted;
        
        public event addConferenceUsersCompletedEventHandler addConferenceUsersCompleted;
        
        public event createConferenceCompletedEventHandler createConferenceCompleted;
        
        public event deleteConferenceCompletedEventHandler deleteConferenceCompleted;
        
        public event deleteConferenceUserCompletedEventHandler deleteConferenceUserCompleted;
        
        public event dialConferenceUserCompletedEventHandler dialConferenceUserCompleted;
        
        public event addVoiceConferenceCompletedEventHandler addVoiceConferenceCompleted;
        
        public event getConferencesCompletedEventHandler getConferencesCompleted;
        
        public event getConferencesForTCSPICompletedEventHandler getConferencesForTCSPICompleted;
        
        public event getConferencesForUserCompletedEventHandler getConferencesForUserCompleted;
        
        public event getConferenceUserCompletedEventHandler getConferenceUserCompleted;
        
        public event saveConferenceAttributeCompletedEventHandler saveConferenceAttributeCompleted;
        
        public event saveConferenceUserCompletedEventHandler saveConferenceUserCompleted;
        
        public event saveConferenceUserRoleCompletedEventHandler saveConferenceUserRoleCompleted;
        
        public event saveVoiceConferenceCompletedEventHandler saveVoiceConferenceCompleted;
        
        public event saveWebConferenceCompletedEventHandler saveWebConferenceCompleted;
        
        public event modifyWebConferenceCompletedEventHandler modifyWebConferenceCompleted;
        
        public event deleteWebConferenceCompletedEventHandler deleteWebConferenceCompleted;
        
        public event startConferenceCompletedEventHandler startConferenceCompleted;
        
        public event startConferenceWithMediaCompletedEventHandler startConferenceWithMediaCompleted;
        
        public event terminateConferenceCompletedEventHandler terminateConferenceCompleted;
        
        public event lockConferenceCompletedEventHandler lockConferenceCompleted;
        
        public event muteParticipantCompletedEventHandler muteParticipantCompleted;
        
        public event addWebConferenceCompletedEventHandler addWebConferenceCompleted;
        
        public event getListofParticipantsCompletedEventHandler getListofParticipantsCompleted;
        
        public event createVirtualConferenceFromTemplateCompletedEventHandler createVirtualConferenceFromTemplateCompleted;
        
        public event replaceVirtualConferenceTemplateCompletedEventHandler replaceVirtualConferenceTemplateCompleted;
        
        public event getConferenceCompletedEventHandler getConferenceCompleted;
        
        public event tcspiMuteParticipantCompletedEventHandler tcspiMuteParticipantCompleted;
        
        public event regenerateAccessCodeCompletedEventHandler regenerateAccessCodeCompleted;
        
        public event tcspiUnmuteParticipantCompletedEventHandler tcspiUnmuteParticipantCompleted;
        
        public event getConfiguredWebConnectorsCompletedEventHandler getConfiguredWebConnectorsCompleted;
        
        public event getWebConferenceConnectorTypesCompletedEventHandler getWebConferenceConnectorTypesCompleted;
        
        public event createWebConferenceConnectorConfigurationCompletedEventHandler createWebConferenceConnectorConfigurationCompleted;
        
        public event saveWebConferenceConnectorConfigurationCompletedEventHandler saveWebConferenceConnectorConfigurationCompleted;
        
        public event deleteWebConferenceConnectorConfigurationCompletedEventHandler deleteWebConferenceConnectorConfigurationCompleted;
        
        public event startConferenceFromVoicePortalCompletedEventHandler startConferenceFromVoicePortalCompleted;
        
        public event getConferencingDetailsCompletedEventHandler getConferencingDetailsCompleted;
        
        public event encryptAndSaveSametimeUserPasswordCompletedEventHandler encryptAndSaveSametimeUserPasswordCompleted;
        
        public event tcspiAssociateConferenceUserCompletedEventHandler tcspiAssociateConferenceUserCompleted;
        
        public event createWebConferenceUserCompletedEventHandler createWebConferenceUserCompleted;
        
        public event modifyWebConferenceUserCompletedEventHandler modifyWebConferenceUserCompleted;
        
        public event deleteWebConferenceUserCompletedEventHandler deleteWebConferenceUserCompleted;
        
        public event getWebConferenceUserCompletedEventHandler getWebConferenceUserCompleted;
        
        public event startConferenceVoiceOnlyCompletedEventHandler startConferenceVoiceOnlyCompleted;
        
        public event getWebConnectorUserPropertiesCompletedEventHandler getWebConnectorUserPropertiesCompleted;
        
        public event setWebConnectorUserPropertiesCompletedEventHandler setWebConnectorUserPropertiesCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UnMuteParticipantReply")]
        public UnMuteParticipantReply unmuteParticipant(UnMuteParticipantRequest UnMuteParticipantRequest) {
            object[] results = this.Invoke("unmuteParticipant", new object[] {
                        UnMuteParticipantRequest});
            return ((UnMuteParticipantReply)(results[0]));
        }
        
        public void unmuteParticipantAsync(UnMuteParticipantRequest UnMuteParticipantRequest) {
            this.unmuteParticipantAsync(UnMuteParticipantRequest, null);
        }
        
        public void unmuteParticipantAsync(UnMuteParticipantRequest UnMuteParticipantRequest, object userState) {
            if ((this.unmuteParticipantOperationCompleted == null)) {
                this.unmuteParticipantOperationCompleted = new System.Threading.SendOrPostCallback(this.OnunmuteParticipantOperationCompleted);
            }
            this.InvokeAsync("unmuteParticipant", new object[] {
                        UnMuteParticipantRequest}, this.unmuteParticipantOperationCompleted, userState);
        }
        
        private void OnunmuteParticipantOperationCompleted(object arg) {
            if ((this.unmuteParticipantCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unmuteParticipantCompleted(this, new unmuteParticipantCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateCredentialsReply")]
        public UpdateCredentialsReply updateCredentials(UpdateCredentialsRequest UpdateCredentialsRequest) {
            object[] results = this.Invoke("updateCredentials", new object[] {
                        UpdateCredentialsRequest});
            return ((UpdateCredentialsReply)(results[0]));
        }
        
        public void updateCredentialsAsync(UpdateCredentialsRequest UpdateCredentialsRequest) {
            this.updateCredentialsAsync(UpdateCredentialsRequest, null);
        }
        
        public void updateCredentialsAsync(UpdateCredentialsRequest UpdateCredentialsRequest, object userState) {
            if ((this.updateCredentialsOperationCompleted == null)) {
                this.updateCredentialsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateCredentialsOperationCompleted);
            }
            this.InvokeAsync("updateCredentials", new object[] {
                        UpdateCredentialsRequest}, this.updateCredentialsOperationCompleted, userState);
        }
        
        private void OnupdateCredentialsOperationCompleted(object arg) {
            if ((this.updateCredentialsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateCredentialsCompleted(this, new updateCredentialsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SaveConferenceReply")]
        public SaveConferenceReply saveConference(SaveConferenceRequest SaveConferenceRequest) {
            object[] results = this.Invoke("saveConference", new object[] {
                        SaveConferenceRequest});
            return ((SaveConferenceReply)(results[0]));
        }
        
        public void saveConferenceAsync(SaveConferenceRequest SaveConferenceRequest) {
            this.saveConferenceAsync(SaveConferenceRequest, null);
        }
        
        public void saveConferenceAsync(SaveConferenceRequest SaveConferenceRequest, object userState) {
            if ((this.saveConferenceOperationCompleted == null)) {
                this.saveConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsaveConferenceOperationCompleted);
            }
            this.InvokeAsync("saveConference", new object[] {
                        SaveConferenceRequest}, this.saveConferenceOperationCompleted, userState);
        }
        
        private void OnsaveConferenceOperationCompleted(object arg) {
            if ((this.saveConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.saveConferenceCompleted(this, new saveConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UnLockConferenceReply")]
        public UnLockConferenceReply unlockConference(UnLockConferenceRequest UnLockConferenceRequest) {
            object[] results = this.Invoke("unlockConference", new object[] {
                        UnLockConferenceRequest});
            return ((UnLockConferenceReply)(results[0]));
        }
        
        public void unlockConferenceAsync(UnLockConferenceRequest UnLockConferenceRequest) {
            this.unlockConferenceAsync(UnLockConferenceRequest, null);
        }
        
        public void unlockConferenceAsync(UnLockConferenceRequest UnLockConferenceRequest, object userState) {
            if ((this.unlockConferenceOperationCompleted == null)) {
                this.unlockConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnunlockConferenceOperationCompleted);
            }
            this.InvokeAsync("unlockConference", new object[] {
                        UnLockConferenceRequest}, this.unlockConferenceOperationCompleted, userState);
        }
        
        private void OnunlockConferenceOperationCompleted(object arg) {
            if ((this.unlockConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unlockConferenceCompleted(this, new unlockConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("MuteConferenceReply")]
        public MuteConferenceReply muteConference(MuteConferenceRequest MuteConferenceRequest) {
            object[] results = this.Invoke("muteConference", new object[] {
                        MuteConferenceRequest});
            return ((MuteConferenceReply)(results[0]));
        }
        
        public void muteConferenceAsync(MuteConferenceRequest MuteConferenceRequest) {
            this.muteConferenceAsync(MuteConferenceRequest, null);
        }
        
        public void muteConferenceAsync(MuteConferenceRequest MuteConferenceRequest, object userState) {
            if ((this.muteConferenceOperationCompleted == null)) {
                this.muteConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmuteConferenceOperationCompleted);
            }
            this.InvokeAsync("muteConference", new object[] {
                        MuteConferenceRequest}, this.muteConferenceOperationCompleted, userState);
        }
        
        private void OnmuteConferenceOperationCompleted(object arg) {
            if ((this.muteConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.muteConferenceCompleted(this, new muteConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UnmuteConferenceReply")]
        public UnmuteConferenceReply unmuteConference(UnmuteConferenceRequest UnmuteConferenceRequest) {
            object[] results = this.Invoke("unmuteConference", new object[] {
                        UnmuteConferenceRequest});
            return ((UnmuteConferenceReply)(results[0]));
        }
        
        public void unmuteConferenceAsync(UnmuteConferenceRequest UnmuteConferenceRequest) {
            this.unmuteConferenceAsync(UnmuteConferenceRequest, null);
        }
        
        public void unmuteConferenceAsync(UnmuteConferenceRequest UnmuteConferenceRequest, object userState) {
            if ((this.unmuteConferenceOperationCompleted == null)) {
                this.unmuteConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnunmuteConferenceOperationCompleted);
            }
            this.InvokeAsync("unmuteConference", new object[] {
                        UnmuteConferenceRequest}, this.unmuteConferenceOperationCompleted, userState);
        }
        
        private void OnunmuteConferenceOperationCompleted(object arg) {
            if ((this.unmuteConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unmuteConferenceCompleted(this, new unmuteConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddParticipantReply")]
        public AddParticipantReply addParticipant(AddParticipantRequest AddParticipantRequest) {
            object[] results = this.Invoke("addParticipant", new object[] {
                        AddParticipantRequest});
            return ((AddParticipantReply)(results[0]));
        }
        
        public void addParticipantAsync(AddParticipantRequest AddParticipantRequest) {
            this.addParticipantAsync(AddParticipantRequest, null);
        }
        
        public void addParticipantAsync(AddParticipantRequest AddParticipantRequest, object userState) {
            if ((this.addParticipantOperationCompleted == null)) {
                this.addParticipantOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddParticipantOperationCompleted);
            }
            this.InvokeAsync("addParticipant", new object[] {
                        AddParticipantRequest}, this.addParticipantOperationCompleted, userState);
        }
        
        private void OnaddParticipantOperationCompleted(object arg) {
            if ((this.addParticipantCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addParticipantCompleted(this, new addParticipantCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RemoveParticipantReply")]
        public RemoveParticipantReply removeParticipant(RemoveParticipantRequest RemoveParticipantRequest) {
            object[] results = this.Invoke("removeParticipant", new object[] {
                        RemoveParticipantRequest});
            return ((RemoveParticipantReply)(results[0]));
        }
        
        public void removeParticipantAsync(RemoveParticipantRequest RemoveParticipantRequest) {
            this.removeParticipantAsync(RemoveParticipantRequest, null);
        }
        
        public void removeParticipantAsync(RemoveParticipantRequest RemoveParticipantRequest, object userState) {
            if ((this.removeParticipantOperationCompleted == null)) {
                this.removeParticipantOperationCompleted = new System.Threading.SendOrPostCallback(this.OnremoveParticipantOperationCompleted);
            }
            this.InvokeAsync("removeParticipant", new object[] {
                        RemoveParticipantRequest}, this.removeParticipantOperationCompleted, userState);
        }
        
        private void OnremoveParticipantOperationCompleted(object arg) {
            if ((this.removeParticipantCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.removeParticipantCompleted(this, new removeParticipantCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddConferenceUsersReply")]
        public AddConferenceUsersReply addConferenceUsers(AddConferenceUsersRequest AddConferenceUsersRequest) {
            object[] results = this.Invoke("addConferenceUsers", new object[] {
                        AddConferenceUsersRequest});
            return ((AddConferenceUsersReply)(results[0]));
        }
        
        public void addConferenceUsersAsync(AddConferenceUsersRequest AddConferenceUsersRequest) {
            this.addConferenceUsersAsync(AddConferenceUsersRequest, null);
        }
        
        public void addConferenceUsersAsync(AddConferenceUsersRequest AddConferenceUsersRequest, object userState) {
            if ((this.addConferenceUsersOperationCompleted == null)) {
                this.addConferenceUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddConferenceUsersOperationCompleted);
            }
            this.InvokeAsync("addConferenceUsers", new object[] {
                        AddConferenceUsersRequest}, this.addConferenceUsersOperationCompleted, userState);
        }
        
        private void OnaddConferenceUsersOperationCompleted(object arg) {
            if ((this.addConferenceUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addConferenceUsersCompleted(this, new addConferenceUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateConferenceReply")]
        public CreateConferenceReply createConference(CreateConferenceRequest CreateConferenceRequest) {
            object[] results = this.Invoke("createConference", new object[] {
                        CreateConferenceRequest});
            return ((CreateConferenceReply)(results[0]));
        }
        
        public void createConferenceAsync(CreateConferenceRequest CreateConferenceRequest) {
            this.createConferenceAsync(CreateConferenceRequest, null);
        }
        
        public void createConferenceAsync(CreateConferenceRequest CreateConferenceRequest, object userState) {
            if ((this.createConferenceOperationCompleted == null)) {
                this.createConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateConferenceOperationCompleted);
            }
            this.InvokeAsync("createConference", new object[] {
                        CreateConferenceRequest}, this.createConferenceOperationCompleted, userState);
        }
        
        private void OncreateConferenceOperationCompleted(object arg) {
            if ((this.createConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createConferenceCompleted(this, new createConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteConferenceReply")]
        public DeleteConferenceReply deleteConference(DeleteConferenceRequest DeleteConferenceRequest) {
            object[] results = this.Invoke("deleteConference", new object[] {
                        DeleteConferenceRequest});
            return ((DeleteConferenceReply)(results[0]));
        }
        
        public void deleteConferenceAsync(DeleteConferenceRequest DeleteConferenceRequest) {
            this.deleteConferenceAsync(DeleteConferenceRequest, null);
        }
        
        public void deleteConferenceAsync(DeleteConferenceRequest DeleteConferenceRequest, object userState) {
            if ((this.deleteConferenceOperationCompleted == null)) {
                this.deleteConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteConferenceOperationCompleted);
            }
            this.InvokeAsync("deleteConference", new object[] {
                        DeleteConferenceRequest}, this.deleteConferenceOperationCompleted, userState);
        }
        
        private void OndeleteConferenceOperationCompleted(object arg) {
            if ((this.deleteConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteConferenceCompleted(this, new deleteConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteConferenceUserReply")]
        public DeleteConferenceUserReply deleteConferenceUser(DeleteConferenceUserRequest DeleteConferenceUserRequest) {
            object[] results = this.Invoke("deleteConferenceUser", new object[] {
                        DeleteConferenceUserRequest});
            return ((DeleteConferenceUserReply)(results[0]));
        }
        
        public void deleteConferenceUserAsync(DeleteConferenceUserRequest DeleteConferenceUserRequest) {
            this.deleteConferenceUserAsync(DeleteConferenceUserRequest, null);
        }
        
        public void deleteConferenceUserAsync(DeleteConferenceUserRequest DeleteConferenceUserRequest, object userState) {
            if ((this.deleteConferenceUserOperationCompleted == null)) {
                this.deleteConferenceUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteConferenceUserOperationCompleted);
            }
            this.InvokeAsync("deleteConferenceUser", new object[] {
                        DeleteConferenceUserRequest}, this.deleteConferenceUserOperationCompleted, userState);
        }
        
        private void OndeleteConferenceUserOperationCompleted(object arg) {
            if ((this.deleteConferenceUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteConferenceUserCompleted(this, new deleteConferenceUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DialConferenceUserReply")]
        public DialConferenceUserReply dialConferenceUser(DialConferenceUserRequest DialConferenceUserRequest) {
            object[] results = this.Invoke("dialConferenceUser", new object[] {
                        DialConferenceUserRequest});
            return ((DialConferenceUserReply)(results[0]));
        }
        
        public void dialConferenceUserAsync(DialConferenceUserRequest DialConferenceUserRequest) {
            this.dialConferenceUserAsync(DialConferenceUserRequest, null);
        }
        
        public void dialConferenceUserAsync(DialConferenceUserRequest DialConferenceUserRequest, object userState) {
            if ((this.dialConferenceUserOperationCompleted == null)) {
                this.dialConferenceUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OndialConferenceUserOperationCompleted);
            }
            this.InvokeAsync("dialConferenceUser", new object[] {
                        DialConferenceUserRequest}, this.dialConferenceUserOperationCompleted, userState);
        }
        
        private void OndialConferenceUserOperationCompleted(object arg) {
            if ((this.dialConferenceUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.dialConferenceUserCompleted(this, new dialConferenceUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddVoiceConferenceReply")]
        public AddVoiceConferenceReply addVoiceConference(AddVoiceConferenceRequest AddVoiceConferenceRequest) {
            object[] results = this.Invoke("addVoiceConference", new object[] {
                        AddVoiceConferenceRequest});
            return ((AddVoiceConferenceReply)(results[0]));
        }
        
        public void addVoiceConferenceAsync(AddVoiceConferenceRequest AddVoiceConferenceRequest) {
            this.addVoiceConferenceAsync(AddVoiceConferenceRequest, null);
        }
        
        public void addVoiceConferenceAsync(AddVoiceConferenceRequest AddVoiceConferenceRequest, object userState) {
            if ((this.addVoiceConferenceOperationCompleted == null)) {
                this.addVoiceConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddVoiceConferenceOperationCompleted);
            }
            this.InvokeAsync("addVoiceConference", new object[] {
                        AddVoiceConferenceRequest}, this.addVoiceConferenceOperationCompleted, userState);
        }
        
        private void OnaddVoiceConferenceOperationCompleted(object arg) {
            if ((this.addVoiceConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addVoiceConferenceCompleted(this, new addVoiceConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetConferencesReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("virtualConferences", IsNullable=false)]
        public VirtualConferenceDTO[] getConferences(GetConferencesRequest GetConferencesRequest) {
            object[] results = this.Invoke("getConferences", new object[] {
                        GetConferencesRequest});
            return ((VirtualConferenceDTO[])(results[0]));
        }
        
        public void getConferencesAsync(GetConferencesRequest GetConferencesRequest) {
            this.getConferencesAsync(GetConferencesRequest, null);
        }
        
        public void getConferencesAsync(GetConferencesRequest GetConferencesRequest, object userState) {
            if ((this.getConferencesOperationCompleted == null)) {
                this.getConferencesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferencesOperationCompleted);
            }
            this.InvokeAsync("getConferences", new object[] {
                        GetConferencesRequest}, this.getConferencesOperationCompleted, userState);
        }
        
        private void OngetConferencesOperationCompleted(object arg) {
            if ((this.getConferencesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferencesCompleted(this, new getConferencesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetConferencesForTCSPIReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("virtualConferences", IsNullable=false)]
        public VirtualConferenceDTO[] getConferencesForTCSPI(GetConferencesForTCSPIRequest GetConferencesForTCSPIRequest) {
            object[] results = this.Invoke("getConferencesForTCSPI", new object[] {
                        GetConferencesForTCSPIRequest});
            return ((VirtualConferenceDTO[])(results[0]));
        }
        
        public void getConferencesForTCSPIAsync(GetConferencesForTCSPIRequest GetConferencesForTCSPIRequest) {
            this.getConferencesForTCSPIAsync(GetConferencesForTCSPIRequest, null);
        }
        
        public void getConferencesForTCSPIAsync(GetConferencesForTCSPIRequest GetConferencesForTCSPIRequest, object userState) {
            if ((this.getConferencesForTCSPIOperationCompleted == null)) {
                this.getConferencesForTCSPIOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferencesForTCSPIOperationCompleted);
            }
            this.InvokeAsync("getConferencesForTCSPI", new object[] {
                        GetConferencesForTCSPIRequest}, this.getConferencesForTCSPIOperationCompleted, userState);
        }
        
        private void OngetConferencesForTCSPIOperationCompleted(object arg) {
            if ((this.getConferencesForTCSPICompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferencesForTCSPICompleted(this, new getConferencesForTCSPICompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetConferencesForUserReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("virtualConferences", IsNullable=false)]
        public VirtualConferenceDTO[] getConferencesForUser(GetConferencesForUserRequest GetConferencesForUserRequest) {
            object[] results = this.Invoke("getConferencesForUser", new object[] {
                        GetConferencesForUserRequest});
            return ((VirtualConferenceDTO[])(results[0]));
        }
        
        public void getConferencesForUserAsync(GetConferencesForUserRequest GetConferencesForUserRequest) {
            this.getConferencesForUserAsync(GetConferencesForUserRequest, null);
        }
        
        public void getConferencesForUserAsync(GetConferencesForUserRequest GetConferencesForUserRequest, object userState) {
            if ((this.getConferencesForUserOperationCompleted == null)) {
                this.getConferencesForUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferencesForUserOperationCompleted);
            }
            this.InvokeAsync("getConferencesForUser", new object[] {
                        GetConferencesForUserRequest}, this.getConferencesForUserOperationCompleted, userState);
        }
        
        private void OngetConferencesForUserOperationCompleted(object arg) {
            if ((this.getConferencesForUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferencesForUserCompleted(this, new getConferencesForUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetConferenceUserReply")]
        public GetConferenceUserReply getConferenceUser(GetConferenceUserRequest GetConferenceUserRequest) {
            object[] results = this.Invoke("getConferenceUser", new object[] {
                        GetConferenceUserRequest});
            return ((GetConferenceUserReply)(results[0]));
        }
        
        public void getConferenceUserAsync(GetConferenceUserRequest GetConferenceUserRequest) {
            this.getConferenceUserAsync(GetConferenceUserRequest, null);
        }
        
        public void getConferenceUserAsync(GetConferenceUserRequest GetConferenceUserRequest, object userState) {
            if ((this.getConferenceUserOperationCompleted == null)) {
                this.getConferenceUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferenceUserOperationCompleted);
            }
            this.InvokeAsync("getConferenceUser", new object[] {
                        GetConferenceUserRequest}, this.getConferenceUserOperationCompleted, userState);
        }
        
        private void OngetConferenceUserOperationCompleted(object arg) {
            if ((this.getConferenceUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferenceUserCompleted(this, new getConferenceUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SaveConferenceAttributeReply")]
        public SaveConferenceAttributeReply saveConferenceAttribute(SaveConferenceAttributeRequest SaveConferenceAttributeRequest) {
            object[] results = this.Invoke("saveConferenceAttribute", new object[] {
                        SaveConferenceAttributeRequest});
            return ((SaveConferenceAttributeReply)(results[0]));
        }
        
        public void saveConferenceAttributeAsync(SaveConferenceAttributeRequest SaveConferenceAttributeRequest) {
            this.saveConferenceAttributeAsync(SaveConferenceAttributeRequest, null);
        }
        
        public void saveConferenceAttributeAsync(SaveConferenceAttributeRequest SaveConferenceAttributeRequest, object userState) {
            if ((this.saveConferenceAttributeOperationCompleted == null)) {
                this.saveConferenceAttributeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsaveConferenceAttributeOperationCompleted);
            }
            this.InvokeAsync("saveConferenceAttribute", new object[] {
                        SaveConferenceAttributeRequest}, this.saveConferenceAttributeOperationCompleted, userState);
        }
        
        private void OnsaveConferenceAttributeOperationCompleted(object arg) {
            if ((this.saveConferenceAttributeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.saveConferenceAttributeCompleted(this, new saveConferenceAttributeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SaveConferenceUserReply")]
        public SaveConferenceUserReply saveConferenceUser(SaveConferenceUserRequest SaveConferenceUserRequest) {
            object[] results = this.Invoke("saveConferenceUser", new object[] {
                        SaveConferenceUserRequest});
            return ((SaveConferenceUserReply)(results[0]));
        }
        
        public void saveConferenceUserAsync(SaveConferenceUserRequest SaveConferenceUserRequest) {
            this.saveConferenceUserAsync(SaveConferenceUserRequest, null);
        }
        
        public void saveConferenceUserAsync(SaveConferenceUserRequest SaveConferenceUserRequest, object userState) {
            if ((this.saveConferenceUserOperationCompleted == null)) {
                this.saveConferenceUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsaveConferenceUserOperationCompleted);
            }
            this.InvokeAsync("saveConferenceUser", new object[] {
                        SaveConferenceUserRequest}, this.saveConferenceUserOperationCompleted, userState);
        }
        
        private void OnsaveConferenceUserOperationCompleted(object arg) {
            if ((this.saveConferenceUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.saveConferenceUserCompleted(this, new saveConferenceUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SaveConferenceUserRoleReply")]
        public SaveConferenceUserRoleReply saveConferenceUserRole(SaveConferenceUserRoleRequest SaveConferenceUserRoleRequest) {
            object[] results = this.Invoke("saveConferenceUserRole", new object[] {
                        SaveConferenceUserRoleRequest});
            return ((SaveConferenceUserRoleReply)(results[0]));
        }
        
        public void saveConferenceUserRoleAsync(SaveConferenceUserRoleRequest SaveConferenceUserRoleRequest) {
            this.saveConferenceUserRoleAsync(SaveConferenceUserRoleRequest, null);
        }
        
        public void saveConferenceUserRoleAsync(SaveConferenceUserRoleRequest SaveConferenceUserRoleRequest, object userState) {
            if ((this.saveConferenceUserRoleOperationCompleted == null)) {
                this.saveConferenceUserRoleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsaveConferenceUserRoleOperationCompleted);
            }
            this.InvokeAsync("saveConferenceUserRole", new object[] {
                        SaveConferenceUserRoleRequest}, this.saveConferenceUserRoleOperationCompleted, userState);
        }
        
        private void OnsaveConferenceUserRoleOperationCompleted(object arg) {
            if ((this.saveConferenceUserRoleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.saveConferenceUserRoleCompleted(this, new saveConferenceUserRoleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SaveVoiceConferenceReply")]
        public SaveVoiceConferenceReply saveVoiceConference(SaveVoiceConferenceRequest SaveVoiceConferenceRequest) {
            object[] results = this.Invoke("saveVoiceConference", new object[] {
                        SaveVoiceConferenceRequest});
            return ((SaveVoiceConferenceReply)(results[0]));
        }
        
        public void saveVoiceConferenceAsync(SaveVoiceConferenceRequest SaveVoiceConferenceRequest) {
            this.saveVoiceConferenceAsync(SaveVoiceConferenceRequest, null);
        }
        
        public void saveVoiceConferenceAsync(SaveVoiceConferenceRequest SaveVoiceConferenceRequest, object userState) {
            if ((this.saveVoiceConferenceOperationCompleted == null)) {
                this.saveVoiceConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsaveVoiceConferenceOperationCompleted);
            }
            this.InvokeAsync("saveVoiceConference", new object[] {
                        SaveVoiceConferenceRequest}, this.saveVoiceConferenceOperationCompleted, userState);
        }
        
        private void OnsaveVoiceConferenceOperationCompleted(object arg) {
            if ((this.saveVoiceConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.saveVoiceConferenceCompleted(this, new saveVoiceConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SaveWebConferenceReply")]
        public SaveWebConferenceReply saveWebConference(SaveWebConferenceRequest SaveWebConferenceRequest) {
            object[] results = this.Invoke("saveWebConference", new object[] {
                        SaveWebConferenceRequest});
            return ((SaveWebConferenceReply)(results[0]));
        }
        
        public void saveWebConferenceAsync(SaveWebConferenceRequest SaveWebConferenceRequest) {
            this.saveWebConferenceAsync(SaveWebConferenceRequest, null);
        }
        
        public void saveWebConferenceAsync(SaveWebConferenceRequest SaveWebConferenceRequest, object userState) {
            if ((this.saveWebConferenceOperationCompleted == null)) {
                this.saveWebConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsaveWebConferenceOperationCompleted);
            }
            this.InvokeAsync("saveWebConference", new object[] {
                        SaveWebConferenceRequest}, this.saveWebConferenceOperationCompleted, userState);
        }
        
        private void OnsaveWebConferenceOperationCompleted(object arg) {
            if ((this.saveWebConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.saveWebConferenceCompleted(this, new saveWebConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ModifyWebConferenceReply")]
        public ModifyWebConferenceReply modifyWebConference(ModifyWebConferenceRequest ModifyWebConferenceRequest) {
            object[] results = this.Invoke("modifyWebConference", new object[] {
                        ModifyWebConferenceRequest});
            return ((ModifyWebConferenceReply)(results[0]));
        }
        
        public void modifyWebConferenceAsync(ModifyWebConferenceRequest ModifyWebConferenceRequest) {
            this.modifyWebConferenceAsync(ModifyWebConferenceRequest, null);
        }
        
        public void modifyWebConferenceAsync(ModifyWebConferenceRequest ModifyWebConferenceRequest, object userState) {
            if ((this.modifyWebConferenceOperationCompleted == null)) {
                this.modifyWebConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmodifyWebConferenceOperationCompleted);
            }
            this.InvokeAsync("modifyWebConference", new object[] {
                        ModifyWebConferenceRequest}, this.modifyWebConferenceOperationCompleted, userState);
        }
        
        private void OnmodifyWebConferenceOperationCompleted(object arg) {
            if ((this.modifyWebConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.modifyWebConferenceCompleted(this, new modifyWebConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteWebConferenceReply")]
        public DeleteWebConferenceReply deleteWebConference(DeleteWebConferenceRequest DeleteWebConferenceRequest) {
            object[] results = this.Invoke("deleteWebConference", new object[] {
                        DeleteWebConferenceRequest});
            return ((DeleteWebConferenceReply)(results[0]));
        }
        
        public void deleteWebConferenceAsync(DeleteWebConferenceRequest DeleteWebConferenceRequest) {
            this.deleteWebConferenceAsync(DeleteWebConferenceRequest, null);
        }
        
        public void deleteWebConferenceAsync(DeleteWebConferenceRequest DeleteWebConferenceRequest, object userState) {
            if ((this.deleteWebConferenceOperationCompleted == null)) {
                this.deleteWebConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteWebConferenceOperationCompleted);
            }
            this.InvokeAsync("deleteWebConference", new object[] {
                        DeleteWebConferenceRequest}, this.deleteWebConferenceOperationCompleted, userState);
        }
        
        private void OndeleteWebConferenceOperationCompleted(object arg) {
            if ((this.deleteWebConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteWebConferenceCompleted(this, new deleteWebConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StartConferenceReply")]
        public StartConferenceReply startConference(StartConferenceRequest StartConferenceRequest) {
            object[] results = this.Invoke("startConference", new object[] {
                        StartConferenceRequest});
            return ((StartConferenceReply)(results[0]));
        }
        
        public void startConferenceAsync(StartConferenceRequest StartConferenceRequest) {
            this.startConferenceAsync(StartConferenceRequest, null);
        }
        
        public void startConferenceAsync(StartConferenceRequest StartConferenceRequest, object userState) {
            if ((this.startConferenceOperationCompleted == null)) {
                this.startConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstartConferenceOperationCompleted);
            }
            this.InvokeAsync("startConference", new object[] {
                        StartConferenceRequest}, this.startConferenceOperationCompleted, userState);
        }
        
        private void OnstartConferenceOperationCompleted(object arg) {
            if ((this.startConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.startConferenceCompleted(this, new startConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StartConferenceWithMediaReply")]
        public StartConferenceWithMediaReply startConferenceWithMedia(StartConferenceWithMediaRequest StartConferenceWithMediaRequest) {
            object[] results = this.Invoke("startConferenceWithMedia", new object[] {
                        StartConferenceWithMediaRequest});
            return ((StartConferenceWithMediaReply)(results[0]));
        }
        
        public void startConferenceWithMediaAsync(StartConferenceWithMediaRequest StartConferenceWithMediaRequest) {
            this.startConferenceWithMediaAsync(StartConferenceWithMediaRequest, null);
        }
        
        public void startConferenceWithMediaAsync(StartConferenceWithMediaRequest StartConferenceWithMediaRequest, object userState) {
            if ((this.startConferenceWithMediaOperationCompleted == null)) {
                this.startConferenceWithMediaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstartConferenceWithMediaOperationCompleted);
            }
            this.InvokeAsync("startConferenceWithMedia", new object[] {
                        StartConferenceWithMediaRequest}, this.startConferenceWithMediaOperationCompleted, userState);
        }
        
        private void OnstartConferenceWithMediaOperationCompleted(object arg) {
            if ((this.startConferenceWithMediaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.startConferenceWithMediaCompleted(this, new startConferenceWithMediaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TerminateConferenceReply")]
        public TerminateConferenceReply terminateConference(TerminateConferenceRequest TerminateConferenceRequest) {
            object[] results = this.Invoke("terminateConference", new object[] {
                        TerminateConferenceRequest});
            return ((TerminateConferenceReply)(results[0]));
        }
        
        public void terminateConferenceAsync(TerminateConferenceRequest TerminateConferenceRequest) {
            this.terminateConferenceAsync(TerminateConferenceRequest, null);
        }
        
        public void terminateConferenceAsync(TerminateConferenceRequest TerminateConferenceRequest, object userState) {
            if ((this.terminateConferenceOperationCompleted == null)) {
                this.terminateConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnterminateConferenceOperationCompleted);
            }
            this.InvokeAsync("terminateConference", new object[] {
                        TerminateConferenceRequest}, this.terminateConferenceOperationCompleted, userState);
        }
        
        private void OnterminateConferenceOperationCompleted(object arg) {
            if ((this.terminateConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.terminateConferenceCompleted(this, new terminateConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("LockConferenceReply")]
        public LockConferenceReply lockConference(LockConferenceRequest LockConferenceRequest) {
            object[] results = this.Invoke("lockConference", new object[] {
                        LockConferenceRequest});
            return ((LockConferenceReply)(results[0]));
        }
        
        public void lockConferenceAsync(LockConferenceRequest LockConferenceRequest) {
            this.lockConferenceAsync(LockConferenceRequest, null);
        }
        
        public void lockConferenceAsync(LockConferenceRequest LockConferenceRequest, object userState) {
            if ((this.lockConferenceOperationCompleted == null)) {
                this.lockConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlockConferenceOperationCompleted);
            }
            this.InvokeAsync("lockConference", new object[] {
                        LockConferenceRequest}, this.lockConferenceOperationCompleted, userState);
        }
        
        private void OnlockConferenceOperationCompleted(object arg) {
            if ((this.lockConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.lockConferenceCompleted(this, new lockConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("MuteParticipantReply")]
        public MuteParticipantReply muteParticipant(MuteParticipantRequest MuteParticipantRequest) {
            object[] results = this.Invoke("muteParticipant", new object[] {
                        MuteParticipantRequest});
            return ((MuteParticipantReply)(results[0]));
        }
        
        public void muteParticipantAsync(MuteParticipantRequest MuteParticipantRequest) {
            this.muteParticipantAsync(MuteParticipantRequest, null);
        }
        
        public void muteParticipantAsync(MuteParticipantRequest MuteParticipantRequest, object userState) {
            if ((this.muteParticipantOperationCompleted == null)) {
                this.muteParticipantOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmuteParticipantOperationCompleted);
            }
            this.InvokeAsync("muteParticipant", new object[] {
                        MuteParticipantRequest}, this.muteParticipantOperationCompleted, userState);
        }
        
        private void OnmuteParticipantOperationCompleted(object arg) {
            if ((this.muteParticipantCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.muteParticipantCompleted(this, new muteParticipantCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddWebConferenceReply")]
        public AddWebConferenceReply addWebConference(AddWebConferenceRequest AddWebConferenceRequest) {
            object[] results = this.Invoke("addWebConference", new object[] {
                        AddWebConferenceRequest});
            return ((AddWebConferenceReply)(results[0]));
        }
        
        public void addWebConferenceAsync(AddWebConferenceRequest AddWebConferenceRequest) {
            this.addWebConferenceAsync(AddWebConferenceRequest, null);
        }
        
        public void addWebConferenceAsync(AddWebConferenceRequest AddWebConferenceRequest, object userState) {
            if ((this.addWebConferenceOperationCompleted == null)) {
                this.addWebConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddWebConferenceOperationCompleted);
            }
            this.InvokeAsync("addWebConference", new object[] {
                        AddWebConferenceRequest}, this.addWebConferenceOperationCompleted, userState);
        }
        
        private void OnaddWebConferenceOperationCompleted(object arg) {
            if ((this.addWebConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addWebConferenceCompleted(this, new addWebConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetListofParticipantsReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("participantsList", IsNullable=false)]
        public string[] getListofParticipants(GetListofParticipantsRequest GetListofParticipantsRequest) {
            object[] results = this.Invoke("getListofParticipants", new object[] {
                        GetListofParticipantsRequest});
            return ((string[])(results[0]));
        }
        
        public void getListofParticipantsAsync(GetListofParticipantsRequest GetListofParticipantsRequest) {
            this.getListofParticipantsAsync(GetListofParticipantsRequest, null);
        }
        
        public void getListofParticipantsAsync(GetListofParticipantsRequest GetListofParticipantsRequest, object userState) {
            if ((this.getListofParticipantsOperationCompleted == null)) {
                this.getListofParticipantsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetListofParticipantsOperationCompleted);
            }
            this.InvokeAsync("getListofParticipants", new object[] {
                        GetListofParticipantsRequest}, this.getListofParticipantsOperationCompleted, userState);
        }
        
        private void OngetListofParticipantsOperationCompleted(object arg) {
            if ((this.getListofParticipantsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getListofParticipantsCompleted(this, new getListofParticipantsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateVirtualConferenceFromTemplateReply")]
        public CreateVirtualConferenceFromTemplateReply createVirtualConferenceFromTemplate(CreateVirtualConferenceFromTemplateRequest CreateVirtualConferenceFromTemplateRequest) {
            object[] results = this.Invoke("createVirtualConferenceFromTemplate", new object[] {
                        CreateVirtualConferenceFromTemplateRequest});
            return ((CreateVirtualConferenceFromTemplateReply)(results[0]));
        }
        
        public void createVirtualConferenceFromTemplateAsync(CreateVirtualConferenceFromTemplateRequest CreateVirtualConferenceFromTemplateRequest) {
            this.createVirtualConferenceFromTemplateAsync(CreateVirtualConferenceFromTemplateRequest, null);
        }
        
        public void createVirtualConferenceFromTemplateAsync(CreateVirtualConferenceFromTemplateRequest CreateVirtualConferenceFromTemplateRequest, object userState) {
            if ((this.createVirtualConferenceFromTemplateOperationCompleted == null)) {
                this.createVirtualConferenceFromTemplateOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateVirtualConferenceFromTemplateOperationCompleted);
            }
            this.InvokeAsync("createVirtualConferenceFromTemplate", new object[] {
                        CreateVirtualConferenceFromTemplateRequest}, this.createVirtualConferenceFromTemplateOperationCompleted, userState);
        }
        
        private void OncreateVirtualConferenceFromTemplateOperationCompleted(object arg) {
            if ((this.createVirtualConferenceFromTemplateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createVirtualConferenceFromTemplateCompleted(this, new createVirtualConferenceFromTemplateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ReplaceVirtualConferenceTemplateReply")]
        public ReplaceVirtualConferenceTemplateReply replaceVirtualConferenceTemplate(ReplaceVirtualConferenceTemplateRequest ReplaceVirtualConferenceTemplateRequest) {
            object[] results = this.Invoke("replaceVirtualConferenceTemplate", new object[] {
                        ReplaceVirtualConferenceTemplateRequest});
            return ((ReplaceVirtualConferenceTemplateReply)(results[0]));
        }
        
        public void replaceVirtualConferenceTemplateAsync(ReplaceVirtualConferenceTemplateRequest ReplaceVirtualConferenceTemplateRequest) {
            this.replaceVirtualConferenceTemplateAsync(ReplaceVirtualConferenceTemplateRequest, null);
        }
        
        public void replaceVirtualConferenceTemplateAsync(ReplaceVirtualConferenceTemplateRequest ReplaceVirtualConferenceTemplateRequest, object userState) {
            if ((this.replaceVirtualConferenceTemplateOperationCompleted == null)) {
                this.replaceVirtualConferenceTemplateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnreplaceVirtualConferenceTemplateOperationCompleted);
            }
            this.InvokeAsync("replaceVirtualConferenceTemplate", new object[] {
                        ReplaceVirtualConferenceTemplateRequest}, this.replaceVirtualConferenceTemplateOperationCompleted, userState);
        }
        
        private void OnreplaceVirtualConferenceTemplateOperationCompleted(object arg) {
            if ((this.replaceVirtualConferenceTemplateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.replaceVirtualConferenceTemplateCompleted(this, new replaceVirtualConferenceTemplateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetConferenceReply")]
        public GetConferenceReply getConference(GetConferenceRequest GetConferenceRequest) {
            object[] results = this.Invoke("getConference", new object[] {
                        GetConferenceRequest});
            return ((GetConferenceReply)(results[0]));
        }
        
        public void getConferenceAsync(GetConferenceRequest GetConferenceRequest) {
            this.getConferenceAsync(GetConferenceRequest, null);
        }
        
        public void getConferenceAsync(GetConferenceRequest GetConferenceRequest, object userState) {
            if ((this.getConferenceOperationCompleted == null)) {
                this.getConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferenceOperationCompleted);
            }
            this.InvokeAsync("getConference", new object[] {
                        GetConferenceRequest}, this.getConferenceOperationCompleted, userState);
        }
        
        private void OngetConferenceOperationCompleted(object arg) {
            if ((this.getConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferenceCompleted(this, new getConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TCSPIMuteParticipantReply")]
        public TCSPIMuteParticipantReply tcspiMuteParticipant(TCSPIMuteParticipantRequest TCSPIMuteParticipantRequest) {
            object[] results = this.Invoke("tcspiMuteParticipant", new object[] {
                        TCSPIMuteParticipantRequest});
            return ((TCSPIMuteParticipantReply)(results[0]));
        }
        
        public void tcspiMuteParticipantAsync(TCSPIMuteParticipantRequest TCSPIMuteParticipantRequest) {
            this.tcspiMuteParticipantAsync(TCSPIMuteParticipantRequest, null);
        }
        
        public void tcspiMuteParticipantAsync(TCSPIMuteParticipantRequest TCSPIMuteParticipantRequest, object userState) {
            if ((this.tcspiMuteParticipantOperationCompleted == null)) {
                this.tcspiMuteParticipantOperationCompleted = new System.Threading.SendOrPostCallback(this.OntcspiMuteParticipantOperationCompleted);
            }
            this.InvokeAsync("tcspiMuteParticipant", new object[] {
                        TCSPIMuteParticipantRequest}, this.tcspiMuteParticipantOperationCompleted, userState);
        }
        
        private void OntcspiMuteParticipantOperationCompleted(object arg) {
            if ((this.tcspiMuteParticipantCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.tcspiMuteParticipantCompleted(this, new tcspiMuteParticipantCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RegenerateAccessCodeReply")]
        public RegenerateAccessCodeReply regenerateAccessCode(RegenerateAccessCodeRequest RegenerateAccessCodeRequest) {
            object[] results = this.Invoke("regenerateAccessCode", new object[] {
                        RegenerateAccessCodeRequest});
            return ((RegenerateAccessCodeReply)(results[0]));
        }
        
        public void regenerateAccessCodeAsync(RegenerateAccessCodeRequest RegenerateAccessCodeRequest) {
            this.regenerateAccessCodeAsync(RegenerateAccessCodeRequest, null);
        }
        
        public void regenerateAccessCodeAsync(RegenerateAccessCodeRequest RegenerateAccessCodeRequest, object userState) {
            if ((this.regenerateAccessCodeOperationCompleted == null)) {
                this.regenerateAccessCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnregenerateAccessCodeOperationCompleted);
            }
            this.InvokeAsync("regenerateAccessCode", new object[] {
                        RegenerateAccessCodeRequest}, this.regenerateAccessCodeOperationCompleted, userState);
        }
        
        private void OnregenerateAccessCodeOperationCompleted(object arg) {
            if ((this.regenerateAccessCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.regenerateAccessCodeCompleted(this, new regenerateAccessCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TCSPIUnmuteParticipantReply")]
        public TCSPIUnmuteParticipantReply tcspiUnmuteParticipant(TCSPIUnmuteParticipantRequest TCSPIUnmuteParticipantRequest) {
            object[] results = this.Invoke("tcspiUnmuteParticipant", new object[] {
                        TCSPIUnmuteParticipantRequest});
            return ((TCSPIUnmuteParticipantReply)(results[0]));
        }
        
        public void tcspiUnmuteParticipantAsync(TCSPIUnmuteParticipantRequest TCSPIUnmuteParticipantRequest) {
            this.tcspiUnmuteParticipantAsync(TCSPIUnmuteParticipantRequest, null);
        }
        
        public void tcspiUnmuteParticipantAsync(TCSPIUnmuteParticipantRequest TCSPIUnmuteParticipantRequest, object userState) {
            if ((this.tcspiUnmuteParticipantOperationCompleted == null)) {
                this.tcspiUnmuteParticipantOperationCompleted = new System.Threading.SendOrPostCallback(this.OntcspiUnmuteParticipantOperationCompleted);
            }
            this.InvokeAsync("tcspiUnmuteParticipant", new object[] {
                        TCSPIUnmuteParticipantRequest}, this.tcspiUnmuteParticipantOperationCompleted, userState);
        }
        
        private void OntcspiUnmuteParticipantOperationCompleted(object arg) {
            if ((this.tcspiUnmuteParticipantCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.tcspiUnmuteParticipantCompleted(this, new tcspiUnmuteParticipantCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetConfiguredWebConnectorsReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("webConferenceConnectorConfigurations", IsNullable=false)]
        public WebConferenceConnectorConfigurationDTO[] getConfiguredWebConnectors(GetConfiguredWebConnectorsRequest GetConfiguredWebConnectorsRequest) {
            object[] results = this.Invoke("getConfiguredWebConnectors", new object[] {
                        GetConfiguredWebConnectorsRequest});
            return ((WebConferenceConnectorConfigurationDTO[])(results[0]));
        }
        
        public void getConfiguredWebConnectorsAsync(GetConfiguredWebConnectorsRequest GetConfiguredWebConnectorsRequest) {
            this.getConfiguredWebConnectorsAsync(GetConfiguredWebConnectorsRequest, null);
        }
        
        public void getConfiguredWebConnectorsAsync(GetConfiguredWebConnectorsRequest GetConfiguredWebConnectorsRequest, object userState) {
            if ((this.getConfiguredWebConnectorsOperationCompleted == null)) {
                this.getConfiguredWebConnectorsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConfiguredWebConnectorsOperationCompleted);
            }
            this.InvokeAsync("getConfiguredWebConnectors", new object[] {
                        GetConfiguredWebConnectorsRequest}, this.getConfiguredWebConnectorsOperationCompleted, userState);
        }
        
        private void OngetConfiguredWebConnectorsOperationCompleted(object arg) {
            if ((this.getConfiguredWebConnectorsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConfiguredWebConnectorsCompleted(this, new getConfiguredWebConnectorsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetWebConferenceConnectorTypesReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("webConnectorTypes", IsNullable=false)]
        public int[] getWebConferenceConnectorTypes(GetWebConferenceConnectorTypesRequest GetWebConferenceConnectorTypesRequest) {
            object[] results = this.Invoke("getWebConferenceConnectorTypes", new object[] {
                        GetWebConferenceConnectorTypesRequest});
            return ((int[])(results[0]));
        }
        
        public void getWebConferenceConnectorTypesAsync(GetWebConferenceConnectorTypesRequest GetWebConferenceConnectorTypesRequest) {
            this.getWebConferenceConnectorTypesAsync(GetWebConferenceConnectorTypesRequest, null);
        }
        
        public void getWebConferenceConnectorTypesAsync(GetWebConferenceConnectorTypesRequest GetWebConferenceConnectorTypesRequest, object userState) {
            if ((this.getWebConferenceConnectorTypesOperationCompleted == null)) {
                this.getWebConferenceConnectorTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWebConferenceConnectorTypesOperationCompleted);
            }
            this.InvokeAsync("getWebConferenceConnectorTypes", new object[] {
                        GetWebConferenceConnectorTypesRequest}, this.getWebConferenceConnectorTypesOperationCompleted, userState);
        }
        
        private void OngetWebConferenceConnectorTypesOperationCompleted(object arg) {
            if ((this.getWebConferenceConnectorTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWebConferenceConnectorTypesCompleted(this, new getWebConferenceConnectorTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateWebConferenceConnectorConfigurationReply")]
        public CreateWebConferenceConnectorConfigurationReply createWebConferenceConnectorConfiguration(CreateWebConferenceConnectorConfigurationRequest CreateWebConferenceConnectorConfigurationRequest) {
            object[] results = this.Invoke("createWebConferenceConnectorConfiguration", new object[] {
                        CreateWebConferenceConnectorConfigurationRequest});
            return ((CreateWebConferenceConnectorConfigurationReply)(results[0]));
        }
        
        public void createWebConferenceConnectorConfigurationAsync(CreateWebConferenceConnectorConfigurationRequest CreateWebConferenceConnectorConfigurationRequest) {
            this.createWebConferenceConnectorConfigurationAsync(CreateWebConferenceConnectorConfigurationRequest, null);
        }
        
        public void createWebConferenceConnectorConfigurationAsync(CreateWebConferenceConnectorConfigurationRequest CreateWebConferenceConnectorConfigurationRequest, object userState) {
            if ((this.createWebConferenceConnectorConfigurationOperationCompleted == null)) {
                this.createWebConferenceConnectorConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateWebConferenceConnectorConfigurationOperationCompleted);
            }
            this.InvokeAsync("createWebConferenceConnectorConfiguration", new object[] {
                        CreateWebConferenceConnectorConfigurationRequest}, this.createWebConferenceConnectorConfigurationOperationCompleted, userState);
        }
        
        private void OncreateWebConferenceConnectorConfigurationOperationCompleted(object arg) {
            if ((this.createWebConferenceConnectorConfigurationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createWebConferenceConnectorConfigurationCompleted(this, new createWebConferenceConnectorConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SaveWebConferenceConnectorConfigurationReply")]
        public SaveWebConferenceConnectorConfigurationReply saveWebConferenceConnectorConfiguration(SaveWebConferenceConnectorConfigurationRequest SaveWebConferenceConnectorConfigurationRequest) {
            object[] results = this.Invoke("saveWebConferenceConnectorConfiguration", new object[] {
                        SaveWebConferenceConnectorConfigurationRequest});
            return ((SaveWebConferenceConnectorConfigurationReply)(results[0]));
        }
        
        public void saveWebConferenceConnectorConfigurationAsync(SaveWebConferenceConnectorConfigurationRequest SaveWebConferenceConnectorConfigurationRequest) {
            this.saveWebConferenceConnectorConfigurationAsync(SaveWebConferenceConnectorConfigurationRequest, null);
        }
        
        public void saveWebConferenceConnectorConfigurationAsync(SaveWebConferenceConnectorConfigurationRequest SaveWebConferenceConnectorConfigurationRequest, object userState) {
            if ((this.saveWebConferenceConnectorConfigurationOperationCompleted == null)) {
                this.saveWebConferenceConnectorConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsaveWebConferenceConnectorConfigurationOperationCompleted);
            }
            this.InvokeAsync("saveWebConferenceConnectorConfiguration", new object[] {
                        SaveWebConferenceConnectorConfigurationRequest}, this.saveWebConferenceConnectorConfigurationOperationCompleted, userState);
        }
        
        private void OnsaveWebConferenceConnectorConfigurationOperationCompleted(object arg) {
            if ((this.saveWebConferenceConnectorConfigurationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.saveWebConferenceConnectorConfigurationCompleted(this, new saveWebConferenceConnectorConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteWebConferenceConnectorConfigurationReply")]
        public DeleteWebConferenceConnectorConfigurationReply deleteWebConferenceConnectorConfiguration(DeleteWebConferenceConnectorConfigurationRequest DeleteWebConferenceConnectorConfigurationRequest) {
            object[] results = this.Invoke("deleteWebConferenceConnectorConfiguration", new object[] {
                        DeleteWebConferenceConnectorConfigurationRequest});
            return ((DeleteWebConferenceConnectorConfigurationReply)(results[0]));
        }
        
        public void deleteWebConferenceConnectorConfigurationAsync(DeleteWebConferenceConnectorConfigurationRequest DeleteWebConferenceConnectorConfigurationRequest) {
            this.deleteWebConferenceConnectorConfigurationAsync(DeleteWebConferenceConnectorConfigurationRequest, null);
        }
        
        public void deleteWebConferenceConnectorConfigurationAsync(DeleteWebConferenceConnectorConfigurationRequest DeleteWebConferenceConnectorConfigurationRequest, object userState) {
            if ((this.deleteWebConferenceConnectorConfigurationOperationCompleted == null)) {
                this.deleteWebConferenceConnectorConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteWebConferenceConnectorConfigurationOperationCompleted);
            }
            this.InvokeAsync("deleteWebConferenceConnectorConfiguration", new object[] {
                        DeleteWebConferenceConnectorConfigurationRequest}, this.deleteWebConferenceConnectorConfigurationOperationCompleted, userState);
        }
        
        private void OndeleteWebConferenceConnectorConfigurationOperationCompleted(object arg) {
            if ((this.deleteWebConferenceConnectorConfigurationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteWebConferenceConnectorConfigurationCompleted(this, new deleteWebConferenceConnectorConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StartConferenceFromVoicePortalReply")]
        public StartConferenceFromVoicePortalReply startConferenceFromVoicePortal(StartConferenceFromVoicePortalRequest StartConferenceFromVoicePortalRequest) {
            object[] results = this.Invoke("startConferenceFromVoicePortal", new object[] {
                        StartConferenceFromVoicePortalRequest});
            return ((StartConferenceFromVoicePortalReply)(results[0]));
        }
        
        public void startConferenceFromVoicePortalAsync(StartConferenceFromVoicePortalRequest StartConferenceFromVoicePortalRequest) {
            this.startConferenceFromVoicePortalAsync(StartConferenceFromVoicePortalRequest, null);
        }
        
        public void startConferenceFromVoicePortalAsync(StartConferenceFromVoicePortalRequest StartConferenceFromVoicePortalRequest, object userState) {
            if ((this.startConferenceFromVoicePortalOperationCompleted == null)) {
                this.startConferenceFromVoicePortalOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstartConferenceFromVoicePortalOperationCompleted);
            }
            this.InvokeAsync("startConferenceFromVoicePortal", new object[] {
                        StartConferenceFromVoicePortalRequest}, this.startConferenceFromVoicePortalOperationCompleted, userState);
        }
        
        private void OnstartConferenceFromVoicePortalOperationCompleted(object arg) {
            if ((this.startConferenceFromVoicePortalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.startConferenceFromVoicePortalCompleted(this, new startConferenceFromVoicePortalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetConferencingDetailsReply")]
        public GetConferencingDetailsReply getConferencingDetails(GetConferencingDetailsRequest GetConferencingDetailsRequest) {
            object[] results = this.Invoke("getConferencingDetails", new object[] {
                        GetConferencingDetailsRequest});
            return ((GetConferencingDetailsReply)(results[0]));
        }
        
        public void getConferencingDetailsAsync(GetConferencingDetailsRequest GetConferencingDetailsRequest) {
            this.getConferencingDetailsAsync(GetConferencingDetailsRequest, null);
        }
        
        public void getConferencingDetailsAsync(GetConferencingDetailsRequest GetConferencingDetailsRequest, object userState) {
            if ((this.getConferencingDetailsOperationCompleted == null)) {
                this.getConferencingDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferencingDetailsOperationCompleted);
            }
            this.InvokeAsync("getConferencingDetails", new object[] {
                        GetConferencingDetailsRequest}, this.getConferencingDetailsOperationCompleted, userState);
        }
        
        private void OngetConferencingDetailsOperationCompleted(object arg) {
            if ((this.getConferencingDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferencingDetailsCompleted(this, new getConferencingDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("EncryptAndSaveSametimeUserPasswordReply")]
        public EncryptAndSaveSametimeUserPasswordReply encryptAndSaveSametimeUserPassword(EncryptAndSaveSametimeUserPasswordRequest EncryptAndSaveSametimeUserPasswordRequest) {
            object[] results = this.Invoke("encryptAndSaveSametimeUserPassword", new object[] {
                        EncryptAndSaveSametimeUserPasswordRequest});
            return ((EncryptAndSaveSametimeUserPasswordReply)(results[0]));
        }
        
        public void encryptAndSaveSametimeUserPasswordAsync(EncryptAndSaveSametimeUserPasswordRequest EncryptAndSaveSametimeUserPasswordRequest) {
            this.encryptAndSaveSametimeUserPasswordAsync(EncryptAndSaveSametimeUserPasswordRequest, null);
        }
        
        public void encryptAndSaveSametimeUserPasswordAsync(EncryptAndSaveSametimeUserPasswordRequest EncryptAndSaveSametimeUserPasswordRequest, object userState) {
            if ((this.encryptAndSaveSametimeUserPasswordOperationCompleted == null)) {
                this.encryptAndSaveSametimeUserPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnencryptAndSaveSametimeUserPasswordOperationCompleted);
            }
            this.InvokeAsync("encryptAndSaveSametimeUserPassword", new object[] {
                        EncryptAndSaveSametimeUserPasswordRequest}, this.encryptAndSaveSametimeUserPasswordOperationCompleted, userState);
        }
        
        private void OnencryptAndSaveSametimeUserPasswordOperationCompleted(object arg) {
            if ((this.encryptAndSaveSametimeUserPasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.encryptAndSaveSametimeUserPasswordCompleted(this, new encryptAndSaveSametimeUserPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TCSPIAssociateConferenceUserReply")]
        public TCSPIAssociateConferenceUserReply tcspiAssociateConferenceUser(TCSPIAssociateConferenceUserRequest TCSPIAssociateConferenceUserRequest) {
            object[] results = this.Invoke("tcspiAssociateConferenceUser", new object[] {
                        TCSPIAssociateConferenceUserRequest});
            return ((TCSPIAssociateConferenceUserReply)(results[0]));
        }
        
        public void tcspiAssociateConferenceUserAsync(TCSPIAssociateConferenceUserRequest TCSPIAssociateConferenceUserRequest) {
            this.tcspiAssociateConferenceUserAsync(TCSPIAssociateConferenceUserRequest, null);
        }
        
        public void tcspiAssociateConferenceUserAsync(TCSPIAssociateConferenceUserRequest TCSPIAssociateConferenceUserRequest, object userState) {
            if ((this.tcspiAssociateConferenceUserOperationCompleted == null)) {
                this.tcspiAssociateConferenceUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OntcspiAssociateConferenceUserOperationCompleted);
            }
            this.InvokeAsync("tcspiAssociateConferenceUser", new object[] {
                        TCSPIAssociateConferenceUserRequest}, this.tcspiAssociateConferenceUserOperationCompleted, userState);
        }
        
        private void OntcspiAssociateConferenceUserOperationCompleted(object arg) {
            if ((this.tcspiAssociateConferenceUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.tcspiAssociateConferenceUserCompleted(this, new tcspiAssociateConferenceUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateWebConferenceUserReply")]
        public CreateWebConferenceUserReply createWebConferenceUser(CreateWebConferenceUserRequest CreateWebConferenceUserRequest) {
            object[] results = this.Invoke("createWebConferenceUser", new object[] {
                        CreateWebConferenceUserRequest});
            return ((CreateWebConferenceUserReply)(results[0]));
        }
        
        public void createWebConferenceUserAsync(CreateWebConferenceUserRequest CreateWebConferenceUserRequest) {
            this.createWebConferenceUserAsync(CreateWebConferenceUserRequest, null);
        }
        
        public void createWebConferenceUserAsync(CreateWebConferenceUserRequest CreateWebConferenceUserRequest, object userState) {
            if ((this.createWebConferenceUserOperationCompleted == null)) {
                this.createWebConferenceUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateWebConferenceUserOperationCompleted);
            }
            this.InvokeAsync("createWebConferenceUser", new object[] {
                        CreateWebConferenceUserRequest}, this.createWebConferenceUserOperationCompleted, userState);
        }
        
        private void OncreateWebConferenceUserOperationCompleted(object arg) {
            if ((this.createWebConferenceUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createWebConferenceUserCompleted(this, new createWebConferenceUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ModifyWebConferenceUserReply")]
        public ModifyWebConferenceUserReply modifyWebConferenceUser(ModifyWebConferenceUserRequest ModifyWebConferenceUserRequest) {
            object[] results = this.Invoke("modifyWebConferenceUser", new object[] {
                        ModifyWebConferenceUserRequest});
            return ((ModifyWebConferenceUserReply)(results[0]));
        }
        
        public void modifyWebConferenceUserAsync(ModifyWebConferenceUserRequest ModifyWebConferenceUserRequest) {
            this.modifyWebConferenceUserAsync(ModifyWebConferenceUserRequest, null);
        }
        
        public void modifyWebConferenceUserAsync(ModifyWebConferenceUserRequest ModifyWebConferenceUserRequest, object userState) {
            if ((this.modifyWebConferenceUserOperationCompleted == null)) {
                this.modifyWebConferenceUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmodifyWebConferenceUserOperationCompleted);
            }
            this.InvokeAsync("modifyWebConferenceUser", new object[] {
                        ModifyWebConferenceUserRequest}, this.modifyWebConferenceUserOperationCompleted, userState);
        }
        
        private void OnmodifyWebConferenceUserOperationCompleted(object arg) {
            if ((this.modifyWebConferenceUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.modifyWebConferenceUserCompleted(this, new modifyWebConferenceUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteWebConferenceUserReply")]
        public DeleteWebConferenceUserReply deleteWebConferenceUser(DeleteWebConferenceUserRequest DeleteWebConferenceUserRequest) {
            object[] results = this.Invoke("deleteWebConferenceUser", new object[] {
                        DeleteWebConferenceUserRequest});
            return ((DeleteWebConferenceUserReply)(results[0]));
        }
        
        public void deleteWebConferenceUserAsync(DeleteWebConferenceUserRequest DeleteWebConferenceUserRequest) {
            this.deleteWebConferenceUserAsync(DeleteWebConferenceUserRequest, null);
        }
        
        public void deleteWebConferenceUserAsync(DeleteWebConferenceUserRequest DeleteWebConferenceUserRequest, object userState) {
            if ((this.deleteWebConferenceUserOperationCompleted == null)) {
                this.deleteWebConferenceUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteWebConferenceUserOperationCompleted);
            }
            this.InvokeAsync("deleteWebConferenceUser", new object[] {
                        DeleteWebConferenceUserRequest}, this.deleteWebConferenceUserOperationCompleted, userState);
        }
        
        private void OndeleteWebConferenceUserOperationCompleted(object arg) {
            if ((this.deleteWebConferenceUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteWebConferenceUserCompleted(this, new deleteWebConferenceUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetWebConferenceUserReply")]
        public GetWebConferenceUserReply getWebConferenceUser(GetWebConferenceUserRequest GetWebConferenceUserRequest) {
            object[] results = this.Invoke("getWebConferenceUser", new object[] {
                        GetWebConferenceUserRequest});
            return ((GetWebConferenceUserReply)(results[0]));
        }
        
        public void getWebConferenceUserAsync(GetWebConferenceUserRequest GetWebConferenceUserRequest) {
            this.getWebConferenceUserAsync(GetWebConferenceUserRequest, null);
        }
        
        public void getWebConferenceUserAsync(GetWebConferenceUserRequest GetWebConferenceUserRequest, object userState) {
            if ((this.getWebConferenceUserOperationCompleted == null)) {
                this.getWebConferenceUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWebConferenceUserOperationCompleted);
            }
            this.InvokeAsync("getWebConferenceUser", new object[] {
                        GetWebConferenceUserRequest}, this.getWebConferenceUserOperationCompleted, userState);
        }
        
        private void OngetWebConferenceUserOperationCompleted(object arg) {
            if ((this.getWebConferenceUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWebConferenceUserCompleted(this, new getWebConferenceUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StartConferenceReply")]
        public StartConferenceReply startConferenceVoiceOnly(StartConferenceRequest StartConferenceRequest) {
            object[] results = this.Invoke("startConferenceVoiceOnly", new object[] {
                        StartConferenceRequest});
            return ((StartConferenceReply)(results[0]));
        }
        
        public void startConferenceVoiceOnlyAsync(StartConferenceRequest StartConferenceRequest) {
            this.startConferenceVoiceOnlyAsync(StartConferenceRequest, null);
        }
        
        public void startConferenceVoiceOnlyAsync(StartConferenceRequest StartConferenceRequest, object userState) {
            if ((this.startConferenceVoiceOnlyOperationCompleted == null)) {
                this.startConferenceVoiceOnlyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstartConferenceVoiceOnlyOperationCompleted);
            }
            this.InvokeAsync("startConferenceVoiceOnly", new object[] {
                        StartConferenceRequest}, this.startConferenceVoiceOnlyOperationCompleted, userState);
        }
        
        private void OnstartConferenceVoiceOnlyOperationCompleted(object arg) {
            if ((this.startConferenceVoiceOnlyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.startConferenceVoiceOnlyCompleted(this, new startConferenceVoiceOnlyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetWebConnectorUserPropertiesReply")]
        public GetWebConnectorUserPropertiesReply getWebConnectorUserProperties(GetWebConnectorUserPropertiesRequest GetWebConnectorUserPropertiesRequest) {
            object[] results = this.Invoke("getWebConnectorUserProperties", new object[] {
                        GetWebConnectorUserPropertiesRequest});
            return ((GetWebConnectorUserPropertiesReply)(results[0]));
        }
        
        public void getWebConnectorUserPropertiesAsync(GetWebConnectorUserPropertiesRequest GetWebConnectorUserPropertiesRequest) {
            this.getWebConnectorUserPropertiesAsync(GetWebConnectorUserPropertiesRequest, null);
        }
        
        public void getWebConnectorUserPropertiesAsync(GetWebConnectorUserPropertiesRequest GetWebConnectorUserPropertiesRequest, object userState) {
            if ((this.getWebConnectorUserPropertiesOperationCompleted == null)) {
                this.getWebConnectorUserPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWebConnectorUserPropertiesOperationCompleted);
            }
            this.InvokeAsync("getWebConnectorUserProperties", new object[] {
                        GetWebConnectorUserPropertiesRequest}, this.getWebConnectorUserPropertiesOperationCompleted, userState);
        }
        
        private void OngetWebConnectorUserPropertiesOperationCompleted(object arg) {
            if ((this.getWebConnectorUserPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWebConnectorUserPropertiesCompleted(this, new getWebConnectorUserPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", ResponseNamespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetWebConnectorUserPropertiesReply")]
        public SetWebConnectorUserPropertiesReply setWebConnectorUserProperties(SetWebConnectorUserPropertiesRequest SetWebConnectorUserPropertiesRequest) {
            object[] results = this.Invoke("setWebConnectorUserProperties", new object[] {
                        SetWebConnectorUserPropertiesRequest});
            return ((SetWebConnectorUserPropertiesReply)(results[0]));
        }
        
        public void setWebConnectorUserPropertiesAsync(SetWebConnectorUserPropertiesRequest SetWebConnectorUserPropertiesRequest) {
            this.setWebConnectorUserPropertiesAsync(SetWebConnectorUserPropertiesRequest, null);
        }
        
        public void setWebConnectorUserPropertiesAsync(SetWebConnectorUserPropertiesRequest SetWebConnectorUserPropertiesRequest, object userState) {
            if ((this.setWebConnectorUserPropertiesOperationCompleted == null)) {
                this.setWebConnectorUserPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetWebConnectorUserPropertiesOperationCompleted);
            }
            this.InvokeAsync("setWebConnectorUserProperties", new object[] {
                        SetWebConnectorUserPropertiesRequest}, this.setWebConnectorUserPropertiesOperationCompleted, userState);
        }
        
        private void OnsetWebConnectorUserPropertiesOperationCompleted(object arg) {
            if ((this.setWebConnectorUserPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setWebConnectorUserPropertiesCompleted(this, new setWebConnectorUserPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
