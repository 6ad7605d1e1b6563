namespace Siemens.Symphonia.Services.JournalFacadeWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Journalfacade_Binding", Namespace="http://symphonia.siemens.com/journalfacade/generated/interf")]
    public class Journalfacade_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback getJournalRecordListOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteJournalRecordsOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteJournalRecordsByFilterOperationCompleted;
        
        private System.Threading.SendOrPostCallback enableEventingOperationCompleted;
        
        private System.Threading.SendOrPostCallback disableEventingOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConferenceParticipantsOperationCompleted;
        
        private System.Threading.SendOrPostCallback createJournalEntriesOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public Journalfacade_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_JournalFacadeWebService_Journalfacade_Service;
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
        
        public event getJournalRecordListCompletedEventHandler getJournalRecordListCompleted;
        
        public event deleteJournalRecordsCompletedEventHandler deleteJournalRecordsCompleted;
        
        public event deleteJournalRecordsByFilterCompletedEventHandler deleteJournalRecordsByFilterCompleted;
        
        public event enableEventingCompletedEventHandler enableEventingCompleted;
        
        public event disableEventingCompletedEventHandler disableEventingCompleted;
        
        public event getConferenceParticipantsCompletedEventHandler getConferenceParticipantsCompleted;
        
        public event createJournalEntriesCompletedEventHandler createJournalEntriesCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", ResponseNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetJournalRecordListReply")]
        public GetJournalRecordListReply getJournalRecordList(GetJournalRecordListRequest GetJournalRecordListRequest) {
            object[] results = this.Invoke("getJournalRecordList", new object[] {
                        GetJournalRecordListRequest});
            return ((GetJournalRecordListReply)(results[0]));
        }
        
        public void getJournalRecordListAsync(GetJournalRecordListRequest GetJournalRecordListRequest) {
            this.getJournalRecordListAsync(GetJournalRecordListRequest, null);
        }
        
        public void getJournalRecordListAsync(GetJournalRecordListRequest GetJournalRecordListRequest, object userState) {
            if ((this.getJournalRecordListOperationCompleted == null)) {
                this.getJournalRecordListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetJournalRecordListOperationCompleted);
            }
            this.InvokeAsync("getJournalRecordList", new object[] {
                        GetJournalRecordListRequest}, this.getJournalRecordListOperationCompleted, userState);
        }
        
        private void OngetJournalRecordListOperationCompleted(object arg) {
            if ((this.getJournalRecordListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getJournalRecordListCompleted(this, new getJournalRecordListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", ResponseNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteJournalRecordsReply")]
        public DeleteJournalRecordsReply deleteJournalRecords(DeleteJournalRecordsRequest DeleteJournalRecordsRequest) {
            object[] results = this.Invoke("deleteJournalRecords", new object[] {
                        DeleteJournalRecordsRequest});
            return ((DeleteJournalRecordsReply)(results[0]));
        }
        
        public void deleteJournalRecordsAsync(DeleteJournalRecordsRequest DeleteJournalRecordsRequest) {
            this.deleteJournalRecordsAsync(DeleteJournalRecordsRequest, null);
        }
        
        public void deleteJournalRecordsAsync(DeleteJournalRecordsRequest DeleteJournalRecordsRequest, object userState) {
            if ((this.deleteJournalRecordsOperationCompleted == null)) {
                this.deleteJournalRecordsOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteJournalRecordsOperationCompleted);
            }
            this.InvokeAsync("deleteJournalRecords", new object[] {
                        DeleteJournalRecordsRequest}, this.deleteJournalRecordsOperationCompleted, userState);
        }
        
        private void OndeleteJournalRecordsOperationCompleted(object arg) {
            if ((this.deleteJournalRecordsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteJournalRecordsCompleted(this, new deleteJournalRecordsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", ResponseNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteJournalRecordsByFilterReply")]
        public DeleteJournalRecordsByFilterReply deleteJournalRecordsByFilter(DeleteJournalRecordsByFilterRequest DeleteJournalRecordsByFilterRequest) {
            object[] results = this.Invoke("deleteJournalRecordsByFilter", new object[] {
                        DeleteJournalRecordsByFilterRequest});
            return ((DeleteJournalRecordsByFilterReply)(results[0]));
        }
        
        public void deleteJournalRecordsByFilterAsync(DeleteJournalRecordsByFilterRequest DeleteJournalRecordsByFilterRequest) {
            this.deleteJournalRecordsByFilterAsync(DeleteJournalRecordsByFilterRequest, null);
        }
        
        public void deleteJournalRecordsByFilterAsync(DeleteJournalRecordsByFilterRequest DeleteJournalRecordsByFilterRequest, object userState) {
            if ((this.deleteJournalRecordsByFilterOperationCompleted == null)) {
                this.deleteJournalRecordsByFilterOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteJournalRecordsByFilterOperationCompleted);
            }
            this.InvokeAsync("deleteJournalRecordsByFilter", new object[] {
                        DeleteJournalRecordsByFilterRequest}, this.deleteJournalRecordsByFilterOperationCompleted, userState);
        }
        
        private void OndeleteJournalRecordsByFilterOperationCompleted(object arg) {
            if ((this.deleteJournalRecordsByFilterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteJournalRecordsByFilterCompleted(this, new deleteJournalRecordsByFilterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", ResponseNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("EnableEventingReply")]
        public EnableEventingReply enableEventing(EnableEventingRequest EnableEventingRequest) {
            object[] results = this.Invoke("enableEventing", new object[] {
                        EnableEventingRequest});
            return ((EnableEventingReply)(results[0]));
        }
        
        public void enableEventingAsync(EnableEventingRequest EnableEventingRequest) {
            this.enableEventingAsync(EnableEventingRequest, null);
        }
        
        public void enableEventingAsync(EnableEventingRequest EnableEventingRequest, object userState) {
            if ((this.enableEventingOperationCompleted == null)) {
                this.enableEventingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnenableEventingOperationCompleted);
            }
            this.InvokeAsync("enableEventing", new object[] {
                        EnableEventingRequest}, this.enableEventingOperationCompleted, userState);
        }
        
        private void OnenableEventingOperationCompleted(object arg) {
            if ((this.enableEventingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.enableEventingCompleted(this, new enableEventingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", ResponseNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DisableEventingReply")]
        public DisableEventingReply disableEventing(DisableEventingRequest DisableEventingRequest) {
            object[] results = this.Invoke("disableEventing", new object[] {
                        DisableEventingRequest});
            return ((DisableEventingReply)(results[0]));
        }
        
        public void disableEventingAsync(DisableEventingRequest DisableEventingRequest) {
            this.disableEventingAsync(DisableEventingRequest, null);
        }
        
        public void disableEventingAsync(DisableEventingRequest DisableEventingRequest, object userState) {
            if ((this.disableEventingOperationCompleted == null)) {
                this.disableEventingOperationCompleted = new System.Threading.SendOrPostCallback(this.OndisableEventingOperationCompleted);
            }
            this.InvokeAsync("disableEventing", new object[] {
                        DisableEventingRequest}, this.disableEventingOperationCompleted, userState);
        }
        
        private void OndisableEventingOperationCompleted(object arg) {
            if ((this.disableEventingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.disableEventingCompleted(this, new disableEventingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", ResponseNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetConferenceParticipantsReply")]
        public GetConferenceParticipantsReply getConferenceParticipants(GetConferenceParticipants GetConferenceParticipants) {
            object[] results = this.Invoke("getConferenceParticipants", new object[] {
                        GetConferenceParticipants});
            return ((GetConferenceParticipantsReply)(results[0]));
        }
        
        public void getConferenceParticipantsAsync(GetConferenceParticipants GetConferenceParticipants) {
            this.getConferenceParticipantsAsync(GetConferenceParticipants, null);
        }
        
        public void getConferenceParticipantsAsync(GetConferenceParticipants GetConferenceParticipants, object userState) {
            if ((this.getConferenceParticipantsOperationCompleted == null)) {
                this.getConferenceParticipantsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConferenceParticipantsOperationCompleted);
            }
            this.InvokeAsync("getConferenceParticipants", new object[] {
                        GetConferenceParticipants}, this.getConferenceParticipantsOperationCompleted, userState);
        }
        
        private void OngetConferenceParticipantsOperationCompleted(object arg) {
            if ((this.getConferenceParticipantsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConferenceParticipantsCompleted(this, new getConferenceParticipantsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", ResponseNamespace="http://symphonia.siemens.com/journalfacade/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateJournalEntriesReply")]
        public CreateJournalEntriesReply createJournalEntries(CreatJournalEntriesRequest CreatJournalEntriesRequest) {
            object[] results = this.Invoke("createJournalEntries", new object[] {
                        CreatJournalEntriesRequest});
            return ((CreateJournalEntriesReply)(results[0]));
        }
        
        public void createJournalEntriesAsync(CreatJournalEntriesRequest CreatJournalEntriesRequest) {
            this.createJournalEntriesAsync(CreatJournalEntriesRequest, null);
        }
        
        public void createJournalEntriesAsync(CreatJournalEntriesRequest CreatJournalEntriesRequest, object userState) {
            if ((this.createJournalEntriesOperationCompleted == null)) {
                this.createJournalEntriesOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateJournalEntriesOperationCompleted);
            }
            this.InvokeAsync("createJournalEntries", new object[] {
                        CreatJournalEntriesRequest}, this.createJournalEntriesOperationCompleted, userState);
        }
        
        private void OncreateJournalEntriesOperationCompleted(object arg) {
            if ((this.createJournalEntriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createJournalEntriesCompleted(this, new createJournalEntriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
