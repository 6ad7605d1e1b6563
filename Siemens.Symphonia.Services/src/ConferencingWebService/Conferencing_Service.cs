namespace Siemens.Symphonia.Services.ConferencingWebService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Conferencing_Binding", Namespace="http://symphonia.siemens.com/conferencing/generated/interf")]
    public class Conferencing_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback getAvailableAppletServiceNodesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAvailableWebConnectorsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getWebConnectorUserPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback setWebConnectorUserPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferencesPagedOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferencesForUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferencesForUserPagedOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getActiveConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferencesForSourceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferencesForSourcePagedOperationCompleted;
        
        private System.Threading.SendOrPostCallback getStartableConferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getStartableConferencesPagedOperationCompleted;
        
        private System.Threading.SendOrPostCallback getJoinableConferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferencesByFilterOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferenceUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback createConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback scheduleConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateConferenceUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback generateAccessCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback addVoiceConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback addWebConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback addVideoConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback startConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback activateConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback terminateConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback lockConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback muteConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback changeAccessCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback controlRecordingOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteConferenceUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback addParticipantOperationCompleted;
        
        private System.Threading.SendOrPostCallback removeParticipantOperationCompleted;
        
        private System.Threading.SendOrPostCallback muteParticipantOperationCompleted;
        
        private System.Threading.SendOrPostCallback changeRoleOperationCompleted;
        
        private System.Threading.SendOrPostCallback deviceHandoverOperationCompleted;
        
        private System.Threading.SendOrPostCallback remapUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback getParameterOperationCompleted;
        
        private System.Threading.SendOrPostCallback setParameterOperationCompleted;
        
        private System.Threading.SendOrPostCallback playPromptOperationCompleted;
        
        private System.Threading.SendOrPostCallback prolongConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateOccurrenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteOccurrenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getBridgeNumbersOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConfiguredLocalesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getWebConferenceLinkOperationCompleted;
        
        private System.Threading.SendOrPostCallback reassignConferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getNotificationTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback saveNotificationTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferenceNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendConferenceNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferenceNotificationLocalizedOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferenceOccurrenceNotificationOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public Conferencing_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_ConferencingWebService_Conferencing_Service;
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
        
        public event getAvailableAppletServiceNodesCompletedEventHandler getAvailableAppletServiceNodesCompleted;
        
        public event getAvailableWebConnectorsCompletedEventHandler getAvailableWebConnectorsCompleted;
        
        public event getWebConnectorUserPropertiesCompletedEventHandler getWebConnectorUserPropertiesCompleted;
        
        public event setWebConnectorUserPropertiesCompletedEventHandler setWebConnectorUserPropertiesCompleted;
        
        public event getConferencesCompletedEventHandler getConferencesCompleted;
        
        public event getConferencesPagedCompletedEventHandler getConferencesPagedCompleted;
        
        public event getConferencesForUserCompletedEventHandler getConferencesForUserCompleted;
        
        public event getConferencesForUserPagedCompletedEventHandler getConferencesForUserPagedCompleted;
        
        public event getConferenceCompletedEventHandler getConferenceCompleted;
        
        public event getActiveConferenceCompletedEventHandler getActiveConferenceCompleted;
        
        public event getConferencesForSourceCompletedEventHandler getConferencesForSourceCompleted;
        
        public event getConferencesForSourcePagedCompletedEventHandler getConferencesForSourcePagedCompleted;
        
        public event getStartableConferencesCompletedEventHandler getStartableConferencesCompleted;
        
        public event getStartableConferencesPagedCompletedEventHandler getStartableConferencesPagedCompleted;
        
        public event getJoinableConferencesCompletedEventHandler getJoinableConferencesCompleted;
        
        public event getConferencesByFilterCompletedEventHandler getConferencesByFilterCompleted;
        
        public event getConferenceUserCompletedEventHandler getConferenceUserCompleted;
        
        public event createConferenceCompletedEventHandler createConferenceCompleted;
        
        public event scheduleConferenceCompletedEventHandler scheduleConferenceCompleted;
        
        public event updateConferenceCompletedEventHandler updateConferenceCompleted;
        
        public event updateConferenceUserCompletedEventHandler updateConferenceUserCompleted;
        
        public event deleteConferenceCompletedEventHandler deleteConferenceCompleted;
        
        public event generateAccessCodeCompletedEventHandler generateAccessCodeCompleted;
        
        public event addVoiceConferenceCompletedEventHandler addVoiceConferenceCompleted;
        
        public event addWebConferenceCompletedEventHandler addWebConferenceCompleted;
        
        public event addVideoConferenceCompletedEventHandler addVideoConferenceCompleted;
        
        public event startConferenceCompletedEventHandler startConferenceCompleted;
        
        public event activateConferenceCompletedEventHandler activateConferenceCompleted;
        
        public event terminateConferenceCompletedEventHandler terminateConferenceCompleted;
        
        public event lockConferenceCompletedEventHandler lockConferenceCompleted;
        
        public event muteConferenceCompletedEventHandler muteConferenceCompleted;
        
        public event changeAccessCodeCompletedEventHandler changeAccessCodeCompleted;
        
        public event controlRecordingCompletedEventHandler controlRecordingCompleted;
        
        public event deleteConferenceUserCompletedEventHandler deleteConferenceUserCompleted;
        
        public event addParticipantCompletedEventHandler addParticipantCompleted;
        
        public event removeParticipantCompletedEventHandler removeParticipantCompleted;
        
        public event muteParticipantCompletedEventHandler muteParticipantCompleted;
        
        public event changeRoleCompletedEventHandler changeRoleCompleted;
        
        public event deviceHandoverCompletedEventHandler deviceHandoverCompleted;
        
        public event remapUserCompletedEventHandler remapUserCompleted;
        
        public event getParameterCompletedEventHandler getParameterCompleted;
        
        public event setParameterCompletedEventHandler setParameterCompleted;
        
        public event playPromptCompletedEventHandler playPromptCompleted;
        
        public event prolongConferenceCompletedEventHandler prolongConferenceCompleted;
        
        public event updateOccurrenceCompletedEventHandler updateOccurrenceCompleted;
        
        public event deleteOccurrenceCompletedEventHandler deleteOccurrenceCompleted;
        
        public event getBridgeNumbersCompletedEventHandler getBridgeNumbersCompleted;
        
        public event getConfiguredLocalesCompletedEventHandler getConfiguredLocalesCompleted;
        
        public event getWebConferenceLinkCompletedEventHandler getWebConferenceLinkCompleted;
        
        public event reassignConferenceCompletedEventHandler reassignConferenceCompleted;
        
        public event getNotificationTemplateCompletedEventHandler getNotificationTemplateCompleted;
        
        public event saveNotificationTemplateCompletedEventHandler saveNotificationTemplateCompleted;
        
        public event getConferenceNotificationCompletedEventHandler getConferenceNotificationCompleted;
        
        public event sendConferenceNotificationCompletedEventHandler sendConferenceNotificationCompleted;
        
        public event getConferenceNotificationLocalizedCompletedEventHandler getConferenceNotificationLocalizedCompleted;
        
        public event getConferenceOccurrenceNotificationCompletedEventHandler getConferenceOccurrenceNotificationCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetAvailableAppletServiceNodesReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("nodeIds", IsNullable=false)]
        public string[] getAvailableAppletServiceNodes(GetAvailableAppletServiceNodesRequest GetAvailableAppletServiceNodesRequest) {
            object[] results = this.Invoke("getAvailableAppletServiceNodes", new object[] {
                        GetAvailableAppletServiceNodesRequest});
            return ((string[])(results[0]));
        }
        
        public void getAvailableAppletServiceNodesAsync(GetAvailableAppletServiceNodesRequest GetAvailableAppletServiceNodesRequest) {
            this.getAvailableAppletServiceNodesAsync(GetAvailableAppletServiceNodesRequest, null);
        }
        
        public void getAvailableAppletServiceNodesAsync(GetAvailableAppletServiceNodesRequest GetAvailableAppletServiceNodesRequest, object userState) {
            if ((this.getAvailableAppletServiceNodesOperationCompleted == null)) {
                this.getAvailableAppletServiceNodesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAvailableAppletServiceNodesOperationCompleted);
            }
            this.InvokeAsync("getAvailableAppletServiceNodes", new object[] {
                        GetAvailableAppletServiceNodesRequest}, this.getAvailableAppletServiceNodesOperationCompleted, userState);
        }
        
        private void OngetAvailableAppletServiceNodesOperationCompleted(object arg) {
            if ((this.getAvailableAppletServiceNodesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAvailableAppletServiceNodesCompleted(this, new getAvailableAppletServiceNodesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetAvailableWebConnectorsReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("connectors", IsNullable=false)]
        public WebConnectorDTO[] getAvailableWebConnectors(GetAvailableWebConnectorsRequest GetAvailableWebConnectorsRequest) {
            object[] results = this.Invoke("getAvailableWebConnectors", new object[] {
                        GetAvailableWebConnectorsRequest});
            return ((WebConnectorDTO[])(results[0]));
        }
        
        public void getAvailableWebConnectorsAsync(GetAvailableWebConnectorsRequest GetAvailableWebConnectorsRequest) {
            this.getAvailableWebConnectorsAsync(GetAvailableWebConnectorsRequest, null);
        }
        
        public void getAvailableWebConnectorsAsync(GetAvailableWebConnectorsRequest GetAvailableWebConnectorsRequest, object userState) {
            if ((this.getAvailableWebConnectorsOperationCompleted == null)) {
                this.getAvailableWebConnectorsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAvailableWebConnectorsOperationCompleted);
            }
            this.InvokeAsync("getAvailableWebConnectors", new object[] {
                        GetAvailableWebConnectorsRequest}, this.getAvailableWebConnectorsOperationCompleted, userState);
        }
        
        private void OngetAvailableWebConnectorsOperationCompleted(object arg) {
            if ((this.getAvailableWebConnectorsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAvailableWebConnectorsCompleted(this, new getAvailableWebConnectorsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetConferencesReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("conferences", IsNullable=false)]
        public ConferenceDataDTO[] getConferences(GetConferencesRequest GetConferencesRequest) {
            object[] results = this.Invoke("getConferences", new object[] {
                        GetConferencesRequest});
            return ((ConferenceDataDTO[])(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetConferencesPagedReply")]
        public GetConferencesPagedReply getConferencesPaged(GetConferencesPagedRequest GetConferencesPagedRequest) {
            object[] results = this.Invoke("getConferencesPaged", new object[] {
                        GetConferencesPagedRequest});
            return ((GetConferencesPagedReply)(results[0]));
        }
        
        public void getConferencesPagedAsync(GetConferencesPagedRequest GetConferencesPagedRequest) {
            this.getConferencesPagedAsync(GetConferencesPagedRequest, null);
        }
        
        public void getConferencesPagedAsync(GetConferencesPagedRequest GetConferencesPagedRequest, object userState) {
            if ((this.getConferencesPagedOperationCompleted == null)) {
                this.getConferencesPagedOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferencesPagedOperationCompleted);
            }
            this.InvokeAsync("getConferencesPaged", new object[] {
                        GetConferencesPagedRequest}, this.getConferencesPagedOperationCompleted, userState);
        }
        
        private void OngetConferencesPagedOperationCompleted(object arg) {
            if ((this.getConferencesPagedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferencesPagedCompleted(this, new getConferencesPagedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetConferencesForUserReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("conferences", IsNullable=false)]
        public ConferenceLightDTO[] getConferencesForUser(GetConferencesForUserRequest GetConferencesForUserRequest) {
            object[] results = this.Invoke("getConferencesForUser", new object[] {
                        GetConferencesForUserRequest});
            return ((ConferenceLightDTO[])(results[0]));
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetConferencesForUserPagedReply")]
        public GetConferencesForUserPagedReply getConferencesForUserPaged(GetConferencesForUserPagedRequest GetConferencesForUserPagedRequest) {
            object[] results = this.Invoke("getConferencesForUserPaged", new object[] {
                        GetConferencesForUserPagedRequest});
            return ((GetConferencesForUserPagedReply)(results[0]));
        }
        
        public void getConferencesForUserPagedAsync(GetConferencesForUserPagedRequest GetConferencesForUserPagedRequest) {
            this.getConferencesForUserPagedAsync(GetConferencesForUserPagedRequest, null);
        }
        
        public void getConferencesForUserPagedAsync(GetConferencesForUserPagedRequest GetConferencesForUserPagedRequest, object userState) {
            if ((this.getConferencesForUserPagedOperationCompleted == null)) {
                this.getConferencesForUserPagedOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferencesForUserPagedOperationCompleted);
            }
            this.InvokeAsync("getConferencesForUserPaged", new object[] {
                        GetConferencesForUserPagedRequest}, this.getConferencesForUserPagedOperationCompleted, userState);
        }
        
        private void OngetConferencesForUserPagedOperationCompleted(object arg) {
            if ((this.getConferencesForUserPagedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferencesForUserPagedCompleted(this, new getConferencesForUserPagedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetActiveConferenceReply")]
        public GetActiveConferenceReply getActiveConference(GetActiveConferenceRequest GetActiveConferenceRequest) {
            object[] results = this.Invoke("getActiveConference", new object[] {
                        GetActiveConferenceRequest});
            return ((GetActiveConferenceReply)(results[0]));
        }
        
        public void getActiveConferenceAsync(GetActiveConferenceRequest GetActiveConferenceRequest) {
            this.getActiveConferenceAsync(GetActiveConferenceRequest, null);
        }
        
        public void getActiveConferenceAsync(GetActiveConferenceRequest GetActiveConferenceRequest, object userState) {
            if ((this.getActiveConferenceOperationCompleted == null)) {
                this.getActiveConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetActiveConferenceOperationCompleted);
            }
            this.InvokeAsync("getActiveConference", new object[] {
                        GetActiveConferenceRequest}, this.getActiveConferenceOperationCompleted, userState);
        }
        
        private void OngetActiveConferenceOperationCompleted(object arg) {
            if ((this.getActiveConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getActiveConferenceCompleted(this, new getActiveConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetConferencesForSourceReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("conferences", IsNullable=false)]
        public ConferenceDataDTO[] getConferencesForSource(GetConferencesForSourceRequest GetConferencesForSourceRequest) {
            object[] results = this.Invoke("getConferencesForSource", new object[] {
                        GetConferencesForSourceRequest});
            return ((ConferenceDataDTO[])(results[0]));
        }
        
        public void getConferencesForSourceAsync(GetConferencesForSourceRequest GetConferencesForSourceRequest) {
            this.getConferencesForSourceAsync(GetConferencesForSourceRequest, null);
        }
        
        public void getConferencesForSourceAsync(GetConferencesForSourceRequest GetConferencesForSourceRequest, object userState) {
            if ((this.getConferencesForSourceOperationCompleted == null)) {
                this.getConferencesForSourceOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferencesForSourceOperationCompleted);
            }
            this.InvokeAsync("getConferencesForSource", new object[] {
                        GetConferencesForSourceRequest}, this.getConferencesForSourceOperationCompleted, userState);
        }
        
        private void OngetConferencesForSourceOperationCompleted(object arg) {
            if ((this.getConferencesForSourceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferencesForSourceCompleted(this, new getConferencesForSourceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetConferencesForSourcePagedReply")]
        public GetConferencesForSourcePagedReply getConferencesForSourcePaged(GetConferencesForSourcePagedRequest GetConferencesForSourcePagedRequest) {
            object[] results = this.Invoke("getConferencesForSourcePaged", new object[] {
                        GetConferencesForSourcePagedRequest});
            return ((GetConferencesForSourcePagedReply)(results[0]));
        }
        
        public void getConferencesForSourcePagedAsync(GetConferencesForSourcePagedRequest GetConferencesForSourcePagedRequest) {
            this.getConferencesForSourcePagedAsync(GetConferencesForSourcePagedRequest, null);
        }
        
        public void getConferencesForSourcePagedAsync(GetConferencesForSourcePagedRequest GetConferencesForSourcePagedRequest, object userState) {
            if ((this.getConferencesForSourcePagedOperationCompleted == null)) {
                this.getConferencesForSourcePagedOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferencesForSourcePagedOperationCompleted);
            }
            this.InvokeAsync("getConferencesForSourcePaged", new object[] {
                        GetConferencesForSourcePagedRequest}, this.getConferencesForSourcePagedOperationCompleted, userState);
        }
        
        private void OngetConferencesForSourcePagedOperationCompleted(object arg) {
            if ((this.getConferencesForSourcePagedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferencesForSourcePagedCompleted(this, new getConferencesForSourcePagedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetStartableConferencesReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("conferences", IsNullable=false)]
        public ConferenceDataDTO[] getStartableConferences(GetStartableConferencesRequest GetStartableConferencesRequest) {
            object[] results = this.Invoke("getStartableConferences", new object[] {
                        GetStartableConferencesRequest});
            return ((ConferenceDataDTO[])(results[0]));
        }
        
        public void getStartableConferencesAsync(GetStartableConferencesRequest GetStartableConferencesRequest) {
            this.getStartableConferencesAsync(GetStartableConferencesRequest, null);
        }
        
        public void getStartableConferencesAsync(GetStartableConferencesRequest GetStartableConferencesRequest, object userState) {
            if ((this.getStartableConferencesOperationCompleted == null)) {
                this.getStartableConferencesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetStartableConferencesOperationCompleted);
            }
            this.InvokeAsync("getStartableConferences", new object[] {
                        GetStartableConferencesRequest}, this.getStartableConferencesOperationCompleted, userState);
        }
        
        private void OngetStartableConferencesOperationCompleted(object arg) {
            if ((this.getStartableConferencesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getStartableConferencesCompleted(this, new getStartableConferencesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetStartableConferencesPagedReply")]
        public GetStartableConferencesPagedReply getStartableConferencesPaged(GetStartableConferencesPagedRequest GetStartableConferencesPagedRequest) {
            object[] results = this.Invoke("getStartableConferencesPaged", new object[] {
                        GetStartableConferencesPagedRequest});
            return ((GetStartableConferencesPagedReply)(results[0]));
        }
        
        public void getStartableConferencesPagedAsync(GetStartableConferencesPagedRequest GetStartableConferencesPagedRequest) {
            this.getStartableConferencesPagedAsync(GetStartableConferencesPagedRequest, null);
        }
        
        public void getStartableConferencesPagedAsync(GetStartableConferencesPagedRequest GetStartableConferencesPagedRequest, object userState) {
            if ((this.getStartableConferencesPagedOperationCompleted == null)) {
                this.getStartableConferencesPagedOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetStartableConferencesPagedOperationCompleted);
            }
            this.InvokeAsync("getStartableConferencesPaged", new object[] {
                        GetStartableConferencesPagedRequest}, this.getStartableConferencesPagedOperationCompleted, userState);
        }
        
        private void OngetStartableConferencesPagedOperationCompleted(object arg) {
            if ((this.getStartableConferencesPagedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getStartableConferencesPagedCompleted(this, new getStartableConferencesPagedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetJoinableConferencesReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("conferences", IsNullable=false)]
        public ConferenceDataDTO[] getJoinableConferences(GetJoinableConferencesRequest GetJoinableConferencesRequest) {
            object[] results = this.Invoke("getJoinableConferences", new object[] {
                        GetJoinableConferencesRequest});
            return ((ConferenceDataDTO[])(results[0]));
        }
        
        public void getJoinableConferencesAsync(GetJoinableConferencesRequest GetJoinableConferencesRequest) {
            this.getJoinableConferencesAsync(GetJoinableConferencesRequest, null);
        }
        
        public void getJoinableConferencesAsync(GetJoinableConferencesRequest GetJoinableConferencesRequest, object userState) {
            if ((this.getJoinableConferencesOperationCompleted == null)) {
                this.getJoinableConferencesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetJoinableConferencesOperationCompleted);
            }
            this.InvokeAsync("getJoinableConferences", new object[] {
                        GetJoinableConferencesRequest}, this.getJoinableConferencesOperationCompleted, userState);
        }
        
        private void OngetJoinableConferencesOperationCompleted(object arg) {
            if ((this.getJoinableConferencesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getJoinableConferencesCompleted(this, new getJoinableConferencesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetConferencesByFilterReply")]
        public GetConferencesByFilterReply getConferencesByFilter(GetConferencesByFilterRequest GetConferencesByFilterRequest) {
            object[] results = this.Invoke("getConferencesByFilter", new object[] {
                        GetConferencesByFilterRequest});
            return ((GetConferencesByFilterReply)(results[0]));
        }
        
        public void getConferencesByFilterAsync(GetConferencesByFilterRequest GetConferencesByFilterRequest) {
            this.getConferencesByFilterAsync(GetConferencesByFilterRequest, null);
        }
        
        public void getConferencesByFilterAsync(GetConferencesByFilterRequest GetConferencesByFilterRequest, object userState) {
            if ((this.getConferencesByFilterOperationCompleted == null)) {
                this.getConferencesByFilterOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferencesByFilterOperationCompleted);
            }
            this.InvokeAsync("getConferencesByFilter", new object[] {
                        GetConferencesByFilterRequest}, this.getConferencesByFilterOperationCompleted, userState);
        }
        
        private void OngetConferencesByFilterOperationCompleted(object arg) {
            if ((this.getConferencesByFilterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferencesByFilterCompleted(this, new getConferencesByFilterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ScheduleConferenceReply")]
        public ScheduleConferenceReply scheduleConference(ScheduleConferenceRequest ScheduleConferenceRequest) {
            object[] results = this.Invoke("scheduleConference", new object[] {
                        ScheduleConferenceRequest});
            return ((ScheduleConferenceReply)(results[0]));
        }
        
        public void scheduleConferenceAsync(ScheduleConferenceRequest ScheduleConferenceRequest) {
            this.scheduleConferenceAsync(ScheduleConferenceRequest, null);
        }
        
        public void scheduleConferenceAsync(ScheduleConferenceRequest ScheduleConferenceRequest, object userState) {
            if ((this.scheduleConferenceOperationCompleted == null)) {
                this.scheduleConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnscheduleConferenceOperationCompleted);
            }
            this.InvokeAsync("scheduleConference", new object[] {
                        ScheduleConferenceRequest}, this.scheduleConferenceOperationCompleted, userState);
        }
        
        private void OnscheduleConferenceOperationCompleted(object arg) {
            if ((this.scheduleConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.scheduleConferenceCompleted(this, new scheduleConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateConferenceReply")]
        public UpdateConferenceReply updateConference(UpdateConferenceRequest UpdateConferenceRequest) {
            object[] results = this.Invoke("updateConference", new object[] {
                        UpdateConferenceRequest});
            return ((UpdateConferenceReply)(results[0]));
        }
        
        public void updateConferenceAsync(UpdateConferenceRequest UpdateConferenceRequest) {
            this.updateConferenceAsync(UpdateConferenceRequest, null);
        }
        
        public void updateConferenceAsync(UpdateConferenceRequest UpdateConferenceRequest, object userState) {
            if ((this.updateConferenceOperationCompleted == null)) {
                this.updateConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateConferenceOperationCompleted);
            }
            this.InvokeAsync("updateConference", new object[] {
                        UpdateConferenceRequest}, this.updateConferenceOperationCompleted, userState);
        }
        
        private void OnupdateConferenceOperationCompleted(object arg) {
            if ((this.updateConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateConferenceCompleted(this, new updateConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateConferenceUserReply")]
        public UpdateConferenceUserReply updateConferenceUser(UpdateConferenceUserRequest UpdateConferenceUserRequest) {
            object[] results = this.Invoke("updateConferenceUser", new object[] {
                        UpdateConferenceUserRequest});
            return ((UpdateConferenceUserReply)(results[0]));
        }
        
        public void updateConferenceUserAsync(UpdateConferenceUserRequest UpdateConferenceUserRequest) {
            this.updateConferenceUserAsync(UpdateConferenceUserRequest, null);
        }
        
        public void updateConferenceUserAsync(UpdateConferenceUserRequest UpdateConferenceUserRequest, object userState) {
            if ((this.updateConferenceUserOperationCompleted == null)) {
                this.updateConferenceUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateConferenceUserOperationCompleted);
            }
            this.InvokeAsync("updateConferenceUser", new object[] {
                        UpdateConferenceUserRequest}, this.updateConferenceUserOperationCompleted, userState);
        }
        
        private void OnupdateConferenceUserOperationCompleted(object arg) {
            if ((this.updateConferenceUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateConferenceUserCompleted(this, new updateConferenceUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GenerateAccessCodeReply")]
        public GenerateAccessCodeReply generateAccessCode(GenerateAccessCodeRequest GenerateAccessCodeRequest) {
            object[] results = this.Invoke("generateAccessCode", new object[] {
                        GenerateAccessCodeRequest});
            return ((GenerateAccessCodeReply)(results[0]));
        }
        
        public void generateAccessCodeAsync(GenerateAccessCodeRequest GenerateAccessCodeRequest) {
            this.generateAccessCodeAsync(GenerateAccessCodeRequest, null);
        }
        
        public void generateAccessCodeAsync(GenerateAccessCodeRequest GenerateAccessCodeRequest, object userState) {
            if ((this.generateAccessCodeOperationCompleted == null)) {
                this.generateAccessCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngenerateAccessCodeOperationCompleted);
            }
            this.InvokeAsync("generateAccessCode", new object[] {
                        GenerateAccessCodeRequest}, this.generateAccessCodeOperationCompleted, userState);
        }
        
        private void OngenerateAccessCodeOperationCompleted(object arg) {
            if ((this.generateAccessCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.generateAccessCodeCompleted(this, new generateAccessCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddVideoConferenceReply")]
        public AddVideoConferenceReply addVideoConference(AddVideoConferenceRequest AddVideoConferenceRequest) {
            object[] results = this.Invoke("addVideoConference", new object[] {
                        AddVideoConferenceRequest});
            return ((AddVideoConferenceReply)(results[0]));
        }
        
        public void addVideoConferenceAsync(AddVideoConferenceRequest AddVideoConferenceRequest) {
            this.addVideoConferenceAsync(AddVideoConferenceRequest, null);
        }
        
        public void addVideoConferenceAsync(AddVideoConferenceRequest AddVideoConferenceRequest, object userState) {
            if ((this.addVideoConferenceOperationCompleted == null)) {
                this.addVideoConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddVideoConferenceOperationCompleted);
            }
            this.InvokeAsync("addVideoConference", new object[] {
                        AddVideoConferenceRequest}, this.addVideoConferenceOperationCompleted, userState);
        }
        
        private void OnaddVideoConferenceOperationCompleted(object arg) {
            if ((this.addVideoConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addVideoConferenceCompleted(this, new addVideoConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ActivateConferenceReply")]
        public ActivateConferenceReply activateConference(ActivateConferenceRequest ActivateConferenceRequest) {
            object[] results = this.Invoke("activateConference", new object[] {
                        ActivateConferenceRequest});
            return ((ActivateConferenceReply)(results[0]));
        }
        
        public void activateConferenceAsync(ActivateConferenceRequest ActivateConferenceRequest) {
            this.activateConferenceAsync(ActivateConferenceRequest, null);
        }
        
        public void activateConferenceAsync(ActivateConferenceRequest ActivateConferenceRequest, object userState) {
            if ((this.activateConferenceOperationCompleted == null)) {
                this.activateConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnactivateConferenceOperationCompleted);
            }
            this.InvokeAsync("activateConference", new object[] {
                        ActivateConferenceRequest}, this.activateConferenceOperationCompleted, userState);
        }
        
        private void OnactivateConferenceOperationCompleted(object arg) {
            if ((this.activateConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activateConferenceCompleted(this, new activateConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ChangeAccessCodeReply")]
        public ChangeAccessCodeReply changeAccessCode(ChangeAccessCodeRequest ChangeAccessCodeRequest) {
            object[] results = this.Invoke("changeAccessCode", new object[] {
                        ChangeAccessCodeRequest});
            return ((ChangeAccessCodeReply)(results[0]));
        }
        
        public void changeAccessCodeAsync(ChangeAccessCodeRequest ChangeAccessCodeRequest) {
            this.changeAccessCodeAsync(ChangeAccessCodeRequest, null);
        }
        
        public void changeAccessCodeAsync(ChangeAccessCodeRequest ChangeAccessCodeRequest, object userState) {
            if ((this.changeAccessCodeOperationCompleted == null)) {
                this.changeAccessCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnchangeAccessCodeOperationCompleted);
            }
            this.InvokeAsync("changeAccessCode", new object[] {
                        ChangeAccessCodeRequest}, this.changeAccessCodeOperationCompleted, userState);
        }
        
        private void OnchangeAccessCodeOperationCompleted(object arg) {
            if ((this.changeAccessCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.changeAccessCodeCompleted(this, new changeAccessCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ControlRecordingReply")]
        public ControlRecordingReply controlRecording(ControlRecordingRequest ControlRecordingRequest) {
            object[] results = this.Invoke("controlRecording", new object[] {
                        ControlRecordingRequest});
            return ((ControlRecordingReply)(results[0]));
        }
        
        public void controlRecordingAsync(ControlRecordingRequest ControlRecordingRequest) {
            this.controlRecordingAsync(ControlRecordingRequest, null);
        }
        
        public void controlRecordingAsync(ControlRecordingRequest ControlRecordingRequest, object userState) {
            if ((this.controlRecordingOperationCompleted == null)) {
                this.controlRecordingOperationCompleted = new System.Threading.SendOrPostCallback(this.OncontrolRecordingOperationCompleted);
            }
            this.InvokeAsync("controlRecording", new object[] {
                        ControlRecordingRequest}, this.controlRecordingOperationCompleted, userState);
        }
        
        private void OncontrolRecordingOperationCompleted(object arg) {
            if ((this.controlRecordingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.controlRecordingCompleted(this, new controlRecordingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ChangeRoleReply")]
        public ChangeRoleReply changeRole(ChangeRoleRequest ChangeRoleRequest) {
            object[] results = this.Invoke("changeRole", new object[] {
                        ChangeRoleRequest});
            return ((ChangeRoleReply)(results[0]));
        }
        
        public void changeRoleAsync(ChangeRoleRequest ChangeRoleRequest) {
            this.changeRoleAsync(ChangeRoleRequest, null);
        }
        
        public void changeRoleAsync(ChangeRoleRequest ChangeRoleRequest, object userState) {
            if ((this.changeRoleOperationCompleted == null)) {
                this.changeRoleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnchangeRoleOperationCompleted);
            }
            this.InvokeAsync("changeRole", new object[] {
                        ChangeRoleRequest}, this.changeRoleOperationCompleted, userState);
        }
        
        private void OnchangeRoleOperationCompleted(object arg) {
            if ((this.changeRoleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.changeRoleCompleted(this, new changeRoleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeviceHandoverReply")]
        public DeviceHandoverReply deviceHandover(DeviceHandoverRequest DeviceHandoverRequest) {
            object[] results = this.Invoke("deviceHandover", new object[] {
                        DeviceHandoverRequest});
            return ((DeviceHandoverReply)(results[0]));
        }
        
        public void deviceHandoverAsync(DeviceHandoverRequest DeviceHandoverRequest) {
            this.deviceHandoverAsync(DeviceHandoverRequest, null);
        }
        
        public void deviceHandoverAsync(DeviceHandoverRequest DeviceHandoverRequest, object userState) {
            if ((this.deviceHandoverOperationCompleted == null)) {
                this.deviceHandoverOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeviceHandoverOperationCompleted);
            }
            this.InvokeAsync("deviceHandover", new object[] {
                        DeviceHandoverRequest}, this.deviceHandoverOperationCompleted, userState);
        }
        
        private void OndeviceHandoverOperationCompleted(object arg) {
            if ((this.deviceHandoverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deviceHandoverCompleted(this, new deviceHandoverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RemapUserReply")]
        public RemapUserReply remapUser(RemapUserRequest RemapUserRequest) {
            object[] results = this.Invoke("remapUser", new object[] {
                        RemapUserRequest});
            return ((RemapUserReply)(results[0]));
        }
        
        public void remapUserAsync(RemapUserRequest RemapUserRequest) {
            this.remapUserAsync(RemapUserRequest, null);
        }
        
        public void remapUserAsync(RemapUserRequest RemapUserRequest, object userState) {
            if ((this.remapUserOperationCompleted == null)) {
                this.remapUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnremapUserOperationCompleted);
            }
            this.InvokeAsync("remapUser", new object[] {
                        RemapUserRequest}, this.remapUserOperationCompleted, userState);
        }
        
        private void OnremapUserOperationCompleted(object arg) {
            if ((this.remapUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.remapUserCompleted(this, new remapUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetParameterReply")]
        public GetParameterReply getParameter(GetParameterRequest GetParameterRequest) {
            object[] results = this.Invoke("getParameter", new object[] {
                        GetParameterRequest});
            return ((GetParameterReply)(results[0]));
        }
        
        public void getParameterAsync(GetParameterRequest GetParameterRequest) {
            this.getParameterAsync(GetParameterRequest, null);
        }
        
        public void getParameterAsync(GetParameterRequest GetParameterRequest, object userState) {
            if ((this.getParameterOperationCompleted == null)) {
                this.getParameterOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetParameterOperationCompleted);
            }
            this.InvokeAsync("getParameter", new object[] {
                        GetParameterRequest}, this.getParameterOperationCompleted, userState);
        }
        
        private void OngetParameterOperationCompleted(object arg) {
            if ((this.getParameterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getParameterCompleted(this, new getParameterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetParameterReply")]
        public SetParameterReply setParameter(SetParameterRequest SetParameterRequest) {
            object[] results = this.Invoke("setParameter", new object[] {
                        SetParameterRequest});
            return ((SetParameterReply)(results[0]));
        }
        
        public void setParameterAsync(SetParameterRequest SetParameterRequest) {
            this.setParameterAsync(SetParameterRequest, null);
        }
        
        public void setParameterAsync(SetParameterRequest SetParameterRequest, object userState) {
            if ((this.setParameterOperationCompleted == null)) {
                this.setParameterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetParameterOperationCompleted);
            }
            this.InvokeAsync("setParameter", new object[] {
                        SetParameterRequest}, this.setParameterOperationCompleted, userState);
        }
        
        private void OnsetParameterOperationCompleted(object arg) {
            if ((this.setParameterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setParameterCompleted(this, new setParameterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("PlayPromptReply")]
        public PlayPromptReply playPrompt(PlayPromptRequest PlayPromptRequest) {
            object[] results = this.Invoke("playPrompt", new object[] {
                        PlayPromptRequest});
            return ((PlayPromptReply)(results[0]));
        }
        
        public void playPromptAsync(PlayPromptRequest PlayPromptRequest) {
            this.playPromptAsync(PlayPromptRequest, null);
        }
        
        public void playPromptAsync(PlayPromptRequest PlayPromptRequest, object userState) {
            if ((this.playPromptOperationCompleted == null)) {
                this.playPromptOperationCompleted = new System.Threading.SendOrPostCallback(this.OnplayPromptOperationCompleted);
            }
            this.InvokeAsync("playPrompt", new object[] {
                        PlayPromptRequest}, this.playPromptOperationCompleted, userState);
        }
        
        private void OnplayPromptOperationCompleted(object arg) {
            if ((this.playPromptCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.playPromptCompleted(this, new playPromptCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ProlongConferenceReply")]
        public ProlongConferenceReply prolongConference(ProlongConferenceRequest ProlongConferenceRequest) {
            object[] results = this.Invoke("prolongConference", new object[] {
                        ProlongConferenceRequest});
            return ((ProlongConferenceReply)(results[0]));
        }
        
        public void prolongConferenceAsync(ProlongConferenceRequest ProlongConferenceRequest) {
            this.prolongConferenceAsync(ProlongConferenceRequest, null);
        }
        
        public void prolongConferenceAsync(ProlongConferenceRequest ProlongConferenceRequest, object userState) {
            if ((this.prolongConferenceOperationCompleted == null)) {
                this.prolongConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnprolongConferenceOperationCompleted);
            }
            this.InvokeAsync("prolongConference", new object[] {
                        ProlongConferenceRequest}, this.prolongConferenceOperationCompleted, userState);
        }
        
        private void OnprolongConferenceOperationCompleted(object arg) {
            if ((this.prolongConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.prolongConferenceCompleted(this, new prolongConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateOccurrenceReply")]
        public UpdateOccurrenceReply updateOccurrence(UpdateOccurrenceRequest UpdateOccurrenceRequest) {
            object[] results = this.Invoke("updateOccurrence", new object[] {
                        UpdateOccurrenceRequest});
            return ((UpdateOccurrenceReply)(results[0]));
        }
        
        public void updateOccurrenceAsync(UpdateOccurrenceRequest UpdateOccurrenceRequest) {
            this.updateOccurrenceAsync(UpdateOccurrenceRequest, null);
        }
        
        public void updateOccurrenceAsync(UpdateOccurrenceRequest UpdateOccurrenceRequest, object userState) {
            if ((this.updateOccurrenceOperationCompleted == null)) {
                this.updateOccurrenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateOccurrenceOperationCompleted);
            }
            this.InvokeAsync("updateOccurrence", new object[] {
                        UpdateOccurrenceRequest}, this.updateOccurrenceOperationCompleted, userState);
        }
        
        private void OnupdateOccurrenceOperationCompleted(object arg) {
            if ((this.updateOccurrenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateOccurrenceCompleted(this, new updateOccurrenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteOccurrenceReply")]
        public DeleteOccurrenceReply deleteOccurrence(DeleteOccurrenceRequest DeleteOccurrenceRequest) {
            object[] results = this.Invoke("deleteOccurrence", new object[] {
                        DeleteOccurrenceRequest});
            return ((DeleteOccurrenceReply)(results[0]));
        }
        
        public void deleteOccurrenceAsync(DeleteOccurrenceRequest DeleteOccurrenceRequest) {
            this.deleteOccurrenceAsync(DeleteOccurrenceRequest, null);
        }
        
        public void deleteOccurrenceAsync(DeleteOccurrenceRequest DeleteOccurrenceRequest, object userState) {
            if ((this.deleteOccurrenceOperationCompleted == null)) {
                this.deleteOccurrenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteOccurrenceOperationCompleted);
            }
            this.InvokeAsync("deleteOccurrence", new object[] {
                        DeleteOccurrenceRequest}, this.deleteOccurrenceOperationCompleted, userState);
        }
        
        private void OndeleteOccurrenceOperationCompleted(object arg) {
            if ((this.deleteOccurrenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteOccurrenceCompleted(this, new deleteOccurrenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetBridgeNumbersReply")]
        public GetBridgeNumbersReply getBridgeNumbers(GetBridgeNumbersRequest GetBridgeNumbersRequest) {
            object[] results = this.Invoke("getBridgeNumbers", new object[] {
                        GetBridgeNumbersRequest});
            return ((GetBridgeNumbersReply)(results[0]));
        }
        
        public void getBridgeNumbersAsync(GetBridgeNumbersRequest GetBridgeNumbersRequest) {
            this.getBridgeNumbersAsync(GetBridgeNumbersRequest, null);
        }
        
        public void getBridgeNumbersAsync(GetBridgeNumbersRequest GetBridgeNumbersRequest, object userState) {
            if ((this.getBridgeNumbersOperationCompleted == null)) {
                this.getBridgeNumbersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBridgeNumbersOperationCompleted);
            }
            this.InvokeAsync("getBridgeNumbers", new object[] {
                        GetBridgeNumbersRequest}, this.getBridgeNumbersOperationCompleted, userState);
        }
        
        private void OngetBridgeNumbersOperationCompleted(object arg) {
            if ((this.getBridgeNumbersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBridgeNumbersCompleted(this, new getBridgeNumbersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetConfiguredLocalesReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("locales", IsNullable=false)]
        public string[] getConfiguredLocales(GetConfiguredLocalesRequest GetConfiguredLocalesRequest) {
            object[] results = this.Invoke("getConfiguredLocales", new object[] {
                        GetConfiguredLocalesRequest});
            return ((string[])(results[0]));
        }
        
        public void getConfiguredLocalesAsync(GetConfiguredLocalesRequest GetConfiguredLocalesRequest) {
            this.getConfiguredLocalesAsync(GetConfiguredLocalesRequest, null);
        }
        
        public void getConfiguredLocalesAsync(GetConfiguredLocalesRequest GetConfiguredLocalesRequest, object userState) {
            if ((this.getConfiguredLocalesOperationCompleted == null)) {
                this.getConfiguredLocalesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConfiguredLocalesOperationCompleted);
            }
            this.InvokeAsync("getConfiguredLocales", new object[] {
                        GetConfiguredLocalesRequest}, this.getConfiguredLocalesOperationCompleted, userState);
        }
        
        private void OngetConfiguredLocalesOperationCompleted(object arg) {
            if ((this.getConfiguredLocalesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConfiguredLocalesCompleted(this, new getConfiguredLocalesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetWebConferenceLinkReply")]
        public GetWebConferenceLinkReply getWebConferenceLink(GetWebConferenceLinkRequest GetWebConferenceLinkRequest) {
            object[] results = this.Invoke("getWebConferenceLink", new object[] {
                        GetWebConferenceLinkRequest});
            return ((GetWebConferenceLinkReply)(results[0]));
        }
        
        public void getWebConferenceLinkAsync(GetWebConferenceLinkRequest GetWebConferenceLinkRequest) {
            this.getWebConferenceLinkAsync(GetWebConferenceLinkRequest, null);
        }
        
        public void getWebConferenceLinkAsync(GetWebConferenceLinkRequest GetWebConferenceLinkRequest, object userState) {
            if ((this.getWebConferenceLinkOperationCompleted == null)) {
                this.getWebConferenceLinkOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWebConferenceLinkOperationCompleted);
            }
            this.InvokeAsync("getWebConferenceLink", new object[] {
                        GetWebConferenceLinkRequest}, this.getWebConferenceLinkOperationCompleted, userState);
        }
        
        private void OngetWebConferenceLinkOperationCompleted(object arg) {
            if ((this.getWebConferenceLinkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWebConferenceLinkCompleted(this, new getWebConferenceLinkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ReassignConferenceReply")]
        public ReassignConferenceReply reassignConference(ReassignConferenceRequest ReassignConferenceRequest) {
            object[] results = this.Invoke("reassignConference", new object[] {
                        ReassignConferenceRequest});
            return ((ReassignConferenceReply)(results[0]));
        }
        
        public void reassignConferenceAsync(ReassignConferenceRequest ReassignConferenceRequest) {
            this.reassignConferenceAsync(ReassignConferenceRequest, null);
        }
        
        public void reassignConferenceAsync(ReassignConferenceRequest ReassignConferenceRequest, object userState) {
            if ((this.reassignConferenceOperationCompleted == null)) {
                this.reassignConferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnreassignConferenceOperationCompleted);
            }
            this.InvokeAsync("reassignConference", new object[] {
                        ReassignConferenceRequest}, this.reassignConferenceOperationCompleted, userState);
        }
        
        private void OnreassignConferenceOperationCompleted(object arg) {
            if ((this.reassignConferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.reassignConferenceCompleted(this, new reassignConferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetNotificationTemplateReply")]
        public GetNotificationTemplateReply getNotificationTemplate(GetNotificationTemplateRequest GetNotificationTemplateRequest) {
            object[] results = this.Invoke("getNotificationTemplate", new object[] {
                        GetNotificationTemplateRequest});
            return ((GetNotificationTemplateReply)(results[0]));
        }
        
        public void getNotificationTemplateAsync(GetNotificationTemplateRequest GetNotificationTemplateRequest) {
            this.getNotificationTemplateAsync(GetNotificationTemplateRequest, null);
        }
        
        public void getNotificationTemplateAsync(GetNotificationTemplateRequest GetNotificationTemplateRequest, object userState) {
            if ((this.getNotificationTemplateOperationCompleted == null)) {
                this.getNotificationTemplateOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetNotificationTemplateOperationCompleted);
            }
            this.InvokeAsync("getNotificationTemplate", new object[] {
                        GetNotificationTemplateRequest}, this.getNotificationTemplateOperationCompleted, userState);
        }
        
        private void OngetNotificationTemplateOperationCompleted(object arg) {
            if ((this.getNotificationTemplateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getNotificationTemplateCompleted(this, new getNotificationTemplateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SaveNotificationTemplateReply")]
        public SaveNotificationTemplateReply saveNotificationTemplate(SaveNotificationTemplateRequest SaveNotificationTemplateRequest) {
            object[] results = this.Invoke("saveNotificationTemplate", new object[] {
                        SaveNotificationTemplateRequest});
            return ((SaveNotificationTemplateReply)(results[0]));
        }
        
        public void saveNotificationTemplateAsync(SaveNotificationTemplateRequest SaveNotificationTemplateRequest) {
            this.saveNotificationTemplateAsync(SaveNotificationTemplateRequest, null);
        }
        
        public void saveNotificationTemplateAsync(SaveNotificationTemplateRequest SaveNotificationTemplateRequest, object userState) {
            if ((this.saveNotificationTemplateOperationCompleted == null)) {
                this.saveNotificationTemplateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsaveNotificationTemplateOperationCompleted);
            }
            this.InvokeAsync("saveNotificationTemplate", new object[] {
                        SaveNotificationTemplateRequest}, this.saveNotificationTemplateOperationCompleted, userState);
        }
        
        private void OnsaveNotificationTemplateOperationCompleted(object arg) {
            if ((this.saveNotificationTemplateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.saveNotificationTemplateCompleted(this, new saveNotificationTemplateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetConferenceNotificationReply")]
        public GetConferenceNotificationReply getConferenceNotification(GetConferenceNotificationRequest GetConferenceNotificationRequest) {
            object[] results = this.Invoke("getConferenceNotification", new object[] {
                        GetConferenceNotificationRequest});
            return ((GetConferenceNotificationReply)(results[0]));
        }
        
        public void getConferenceNotificationAsync(GetConferenceNotificationRequest GetConferenceNotificationRequest) {
            this.getConferenceNotificationAsync(GetConferenceNotificationRequest, null);
        }
        
        public void getConferenceNotificationAsync(GetConferenceNotificationRequest GetConferenceNotificationRequest, object userState) {
            if ((this.getConferenceNotificationOperationCompleted == null)) {
                this.getConferenceNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferenceNotificationOperationCompleted);
            }
            this.InvokeAsync("getConferenceNotification", new object[] {
                        GetConferenceNotificationRequest}, this.getConferenceNotificationOperationCompleted, userState);
        }
        
        private void OngetConferenceNotificationOperationCompleted(object arg) {
            if ((this.getConferenceNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferenceNotificationCompleted(this, new getConferenceNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SendConferenceNotificationReply")]
        public SendConferenceNotificationReply sendConferenceNotification(SendConferenceNotificationRequest SendConferenceNotificationRequest) {
            object[] results = this.Invoke("sendConferenceNotification", new object[] {
                        SendConferenceNotificationRequest});
            return ((SendConferenceNotificationReply)(results[0]));
        }
        
        public void sendConferenceNotificationAsync(SendConferenceNotificationRequest SendConferenceNotificationRequest) {
            this.sendConferenceNotificationAsync(SendConferenceNotificationRequest, null);
        }
        
        public void sendConferenceNotificationAsync(SendConferenceNotificationRequest SendConferenceNotificationRequest, object userState) {
            if ((this.sendConferenceNotificationOperationCompleted == null)) {
                this.sendConferenceNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendConferenceNotificationOperationCompleted);
            }
            this.InvokeAsync("sendConferenceNotification", new object[] {
                        SendConferenceNotificationRequest}, this.sendConferenceNotificationOperationCompleted, userState);
        }
        
        private void OnsendConferenceNotificationOperationCompleted(object arg) {
            if ((this.sendConferenceNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendConferenceNotificationCompleted(this, new sendConferenceNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetConferenceNotificationLocalizedReply")]
        public GetConferenceNotificationLocalizedReply getConferenceNotificationLocalized(GetConferenceNotificationLocalizedRequest GetConferenceNotificationLocalizedRequest) {
            object[] results = this.Invoke("getConferenceNotificationLocalized", new object[] {
                        GetConferenceNotificationLocalizedRequest});
            return ((GetConferenceNotificationLocalizedReply)(results[0]));
        }
        
        public void getConferenceNotificationLocalizedAsync(GetConferenceNotificationLocalizedRequest GetConferenceNotificationLocalizedRequest) {
            this.getConferenceNotificationLocalizedAsync(GetConferenceNotificationLocalizedRequest, null);
        }
        
        public void getConferenceNotificationLocalizedAsync(GetConferenceNotificationLocalizedRequest GetConferenceNotificationLocalizedRequest, object userState) {
            if ((this.getConferenceNotificationLocalizedOperationCompleted == null)) {
                this.getConferenceNotificationLocalizedOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferenceNotificationLocalizedOperationCompleted);
            }
            this.InvokeAsync("getConferenceNotificationLocalized", new object[] {
                        GetConferenceNotificationLocalizedRequest}, this.getConferenceNotificationLocalizedOperationCompleted, userState);
        }
        
        private void OngetConferenceNotificationLocalizedOperationCompleted(object arg) {
            if ((this.getConferenceNotificationLocalizedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferenceNotificationLocalizedCompleted(this, new getConferenceNotificationLocalizedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/conferencing/generated/interf", ResponseNamespace="http://symphonia.siemens.com/conferencing/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetConferenceOccurrenceNotificationReply")]
        public GetConferenceOccurrenceNotificationReply getConferenceOccurrenceNotification(GetConferenceOccurrenceNotificationRequest GetConferenceOccurrenceNotificationRequest) {
            object[] results = this.Invoke("getConferenceOccurrenceNotification", new object[] {
                        GetConferenceOccurrenceNotificationRequest});
            return ((GetConferenceOccurrenceNotificationReply)(results[0]));
        }
        
        public void getConferenceOccurrenceNotificationAsync(GetConferenceOccurrenceNotificationRequest GetConferenceOccurrenceNotificationRequest) {
            this.getConferenceOccurrenceNotificationAsync(GetConferenceOccurrenceNotificationRequest, null);
        }
        
        public void getConferenceOccurrenceNotificationAsync(GetConferenceOccurrenceNotificationRequest GetConferenceOccurrenceNotificationRequest, object userState) {
            if ((this.getConferenceOccurrenceNotificationOperationCompleted == null)) {
                this.getConferenceOccurrenceNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferenceOccurrenceNotificationOperationCompleted);
            }
            this.InvokeAsync("getConferenceOccurrenceNotification", new object[] {
                        GetConferenceOccurrenceNotificationRequest}, this.getConferenceOccurrenceNotificationOperationCompleted, userState);
        }
        
        private void OngetConferenceOccurrenceNotificationOperationCompleted(object arg) {
            if ((this.getConferenceOccurrenceNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferenceOccurrenceNotificationCompleted(this, new getConferenceOccurrenceNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
