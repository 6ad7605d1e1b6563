namespace Siemens.Symphonia.Services.TellMeWhenWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TellMeWhenService_Binding", Namespace="http://symphonia.siemens.com/tmw/generated/interf")]
    public class TellMeWhenService_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback deleteObservationOperationCompleted;
        
        private System.Threading.SendOrPostCallback getObservationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback modifyObservationOperationCompleted;
        
        private System.Threading.SendOrPostCallback setObservationOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public TellMeWhenService_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_TellMeWhenWebService_TellMeWhenService_Service;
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
        
        public event deleteObservationCompletedEventHandler deleteObservationCompleted;
        
        public event getObservationsCompletedEventHandler getObservationsCompleted;
        
        public event modifyObservationCompletedEventHandler modifyObservationCompleted;
        
        public event setObservationCompletedEventHandler setObservationCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/tmw/generated/interf", ResponseNamespace="http://symphonia.siemens.com/tmw/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteObservationReply")]
        public DeleteObservationReply deleteObservation(DeleteObservationReq DeleteObservationReq) {
            object[] results = this.Invoke("deleteObservation", new object[] {
                        DeleteObservationReq});
            return ((DeleteObservationReply)(results[0]));
        }
        
        public void deleteObservationAsync(DeleteObservationReq DeleteObservationReq) {
            this.deleteObservationAsync(DeleteObservationReq, null);
        }
        
        public void deleteObservationAsync(DeleteObservationReq DeleteObservationReq, object userState) {
            if ((this.deleteObservationOperationCompleted == null)) {
                this.deleteObservationOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteObservationOperationCompleted);
            }
            this.InvokeAsync("deleteObservation", new object[] {
                        DeleteObservationReq}, this.deleteObservationOperationCompleted, userState);
        }
        
        private void OndeleteObservationOperationCompleted(object arg) {
            if ((this.deleteObservationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteObservationCompleted(this, new deleteObservationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/tmw/generated/interf", ResponseNamespace="http://symphonia.siemens.com/tmw/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetObservationsReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public ObservationData[] getObservations(GetObservationsReq GetObservationsReq) {
            object[] results = this.Invoke("getObservations", new object[] {
                        GetObservationsReq});
            return ((ObservationData[])(results[0]));
        }
        
        public void getObservationsAsync(GetObservationsReq GetObservationsReq) {
            this.getObservationsAsync(GetObservationsReq, null);
        }
        
        public void getObservationsAsync(GetObservationsReq GetObservationsReq, object userState) {
            if ((this.getObservationsOperationCompleted == null)) {
                this.getObservationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetObservationsOperationCompleted);
            }
            this.InvokeAsync("getObservations", new object[] {
                        GetObservationsReq}, this.getObservationsOperationCompleted, userState);
        }
        
        private void OngetObservationsOperationCompleted(object arg) {
            if ((this.getObservationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getObservationsCompleted(this, new getObservationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/tmw/generated/interf", ResponseNamespace="http://symphonia.siemens.com/tmw/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ModifyObservationReply")]
        public ModifyObservationReply modifyObservation(ModifyObservationReq ModifyObservationReq) {
            object[] results = this.Invoke("modifyObservation", new object[] {
                        ModifyObservationReq});
            return ((ModifyObservationReply)(results[0]));
        }
        
        public void modifyObservationAsync(ModifyObservationReq ModifyObservationReq) {
            this.modifyObservationAsync(ModifyObservationReq, null);
        }
        
        public void modifyObservationAsync(ModifyObservationReq ModifyObservationReq, object userState) {
            if ((this.modifyObservationOperationCompleted == null)) {
                this.modifyObservationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmodifyObservationOperationCompleted);
            }
            this.InvokeAsync("modifyObservation", new object[] {
                        ModifyObservationReq}, this.modifyObservationOperationCompleted, userState);
        }
        
        private void OnmodifyObservationOperationCompleted(object arg) {
            if ((this.modifyObservationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.modifyObservationCompleted(this, new modifyObservationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/tmw/generated/interf", ResponseNamespace="http://symphonia.siemens.com/tmw/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetObservationReply")]
        public SetObservationReply setObservation(SetObservationReq SetObservationReq) {
            object[] results = this.Invoke("setObservation", new object[] {
                        SetObservationReq});
            return ((SetObservationReply)(results[0]));
        }
        
        public void setObservationAsync(SetObservationReq SetObservationReq) {
            this.setObservationAsync(SetObservationReq, null);
        }
        
        public void setObservationAsync(SetObservationReq SetObservationReq, object userState) {
            if ((this.setObservationOperationCompleted == null)) {
                this.setObservationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetObservationOperationCompleted);
            }
            this.InvokeAsync("setObservation", new object[] {
                        SetObservationReq}, this.setObservationOperationCompleted, userState);
        }
        
        private void OnsetObservationOperationCompleted(object arg) {
            if ((this.setObservationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setObservationCompleted(this, new setObservationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
