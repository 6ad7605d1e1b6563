namespace Siemens.Symphonia.Services.UserWebService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UserService_Binding", Namespace="http://symphonia.siemens.com/userservice/generated/interf")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IdentityDTO))]
    public class UserService_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private System.Threading.SendOrPostCallback getByIdentityOperationCompleted;
        
        private System.Threading.SendOrPostCallback getByIdentitiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateOperationCompleted;
        
        private System.Threading.SendOrPostCallback createOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDeviceListOperationCompleted;
        
        private System.Threading.SendOrPostCallback setPreferredDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback setPreferredTargetOperationCompleted;
        
        private System.Threading.SendOrPostCallback setPreferredTargetAndDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback setOneNumberServiceDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback setAssociatedDevicesOperationCompleted;
        
        private System.Threading.SendOrPostCallback createAssociatedDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteAssociatedDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback createOrUpdateNamedDeviceListOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteNamedDeviceListOperationCompleted;
        
        private System.Threading.SendOrPostCallback setPreferredNamedDeviceListOperationCompleted;
        
        private System.Threading.SendOrPostCallback setHomeTimeZoneOperationCompleted;
        
        private System.Threading.SendOrPostCallback setCurrentTimeZoneOperationCompleted;
        
        private System.Threading.SendOrPostCallback setDefaultLocaleOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCustomAttributesOperationCompleted;
        
        private System.Threading.SendOrPostCallback setCustomAttributesOperationCompleted;
        
        private System.Threading.SendOrPostCallback retrieveByAccountNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback findUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback findUsersByDisplayNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback findUsersByAssignedDeviceAddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback findUsersByOneNumberServiceDeviceAddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback findUsersByVanityCodeStringOperationCompleted;
        
        private System.Threading.SendOrPostCallback findUsersByVanityCodeNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback setExternalIdentifierOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteExternalIdentifierOperationCompleted;
        
        private System.Threading.SendOrPostCallback addANIIdentifierOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteANIIdentifierOperationCompleted;
        
        private System.Threading.SendOrPostCallback getExternalIdentifiersOperationCompleted;
        
        private System.Threading.SendOrPostCallback retrieveByExternalIdentifierOperationCompleted;
        
        private System.Threading.SendOrPostCallback retrieveByExternalIdentifiersOperationCompleted;
        
        private System.Threading.SendOrPostCallback findUsersByExternalSystemOperationCompleted;
        
        private System.Threading.SendOrPostCallback findUsersPagedOperationCompleted;
        
        private System.Threading.SendOrPostCallback findUsersByExternalSystemPagedOperationCompleted;
        
        private System.Threading.SendOrPostCallback findUsersByDisplayNamePagedOperationCompleted;
        
        private System.Threading.SendOrPostCallback findUsersByAssignedDeviceAddressPagedOperationCompleted;
        
        private System.Threading.SendOrPostCallback findUsersByOneNumberServiceDeviceAddressPagedOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public UserService_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_UserWebService_UserService_Service;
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
        
        public event getByIdentityCompletedEventHandler getByIdentityCompleted;
        
        public event getByIdentitiesCompletedEventHandler getByIdentitiesCompleted;
        
        public event updateCompletedEventHandler updateCompleted;
        
        public event createCompletedEventHandler createCompleted;
        
        public event deleteCompletedEventHandler deleteCompleted;
        
        public event getDeviceListCompletedEventHandler getDeviceListCompleted;
        
        public event setPreferredDeviceCompletedEventHandler setPreferredDeviceCompleted;
        
        public event setPreferredTargetCompletedEventHandler setPreferredTargetCompleted;
        
        public event setPreferredTargetAndDeviceCompletedEventHandler setPreferredTargetAndDeviceCompleted;
        
        public event setOneNumberServiceDeviceCompletedEventHandler setOneNumberServiceDeviceCompleted;
        
        public event setAssociatedDevicesCompletedEventHandler setAssociatedDevicesCompleted;
        
        public event createAssociatedDeviceCompletedEventHandler createAssociatedDeviceCompleted;
        
        public event deleteAssociatedDeviceCompletedEventHandler deleteAssociatedDeviceCompleted;
        
        public event updateDeviceCompletedEventHandler updateDeviceCompleted;
        
        public event createOrUpdateNamedDeviceListCompletedEventHandler createOrUpdateNamedDeviceListCompleted;
        
        public event deleteNamedDeviceListCompletedEventHandler deleteNamedDeviceListCompleted;
        
        public event setPreferredNamedDeviceListCompletedEventHandler setPreferredNamedDeviceListCompleted;
        
        public event setHomeTimeZoneCompletedEventHandler setHomeTimeZoneCompleted;
        
        public event setCurrentTimeZoneCompletedEventHandler setCurrentTimeZoneCompleted;
        
        public event setDefaultLocaleCompletedEventHandler setDefaultLocaleCompleted;
        
        public event getCustomAttributesCompletedEventHandler getCustomAttributesCompleted;
        
        public event setCustomAttributesCompletedEventHandler setCustomAttributesCompleted;
        
        public event retrieveByAccountNameCompletedEventHandler retrieveByAccountNameCompleted;
        
        public event findUsersCompletedEventHandler findUsersCompleted;
        
        public event findUsersByDisplayNameCompletedEventHandler findUsersByDisplayNameCompleted;
        
        public event findUsersByAssignedDeviceAddressCompletedEventHandler findUsersByAssignedDeviceAddressCompleted;
        
        public event findUsersByOneNumberServiceDeviceAddressCompletedEventHandler findUsersByOneNumberServiceDeviceAddressCompleted;
        
        public event findUsersByVanityCodeStringCompletedEventHandler findUsersByVanityCodeStringCompleted;
        
        public event findUsersByVanityCodeNumberCompletedEventHandler findUsersByVanityCodeNumberCompleted;
        
        public event setExternalIdentifierCompletedEventHandler setExternalIdentifierCompleted;
        
        public event deleteExternalIdentifierCompletedEventHandler deleteExternalIdentifierCompleted;
        
        public event addANIIdentifierCompletedEventHandler addANIIdentifierCompleted;
        
        public event deleteANIIdentifierCompletedEventHandler deleteANIIdentifierCompleted;
        
        public event getExternalIdentifiersCompletedEventHandler getExternalIdentifiersCompleted;
        
        public event retrieveByExternalIdentifierCompletedEventHandler retrieveByExternalIdentifierCompleted;
        
        public event retrieveByExternalIdentifiersCompletedEventHandler retrieveByExternalIdentifiersCompleted;
        
        public event findUsersByExternalSystemCompletedEventHandler findUsersByExternalSystemCompleted;
        
        public event findUsersPagedCompletedEventHandler findUsersPagedCompleted;
        
        public event findUsersByExternalSystemPagedCompletedEventHandler findUsersByExternalSystemPagedCompleted;
        
        public event findUsersByDisplayNamePagedCompletedEventHandler findUsersByDisplayNamePagedCompleted;
        
        public event findUsersByAssignedDeviceAddressPagedCompletedEventHandler findUsersByAssignedDeviceAddressPagedCompleted;
        
        public event findUsersByOneNumberServiceDeviceAddressPagedCompletedEventHandler findUsersByOneNumberServiceDeviceAddressPagedCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetByIdentityReply")]
        public GetByIdentityReply getByIdentity(GetByIdentityRequest GetByIdentityRequest) {
            object[] results = this.Invoke("getByIdentity", new object[] {
                        GetByIdentityRequest});
            return ((GetByIdentityReply)(results[0]));
        }
        
        public void getByIdentityAsync(GetByIdentityRequest GetByIdentityRequest) {
            this.getByIdentityAsync(GetByIdentityRequest, null);
        }
        
        public void getByIdentityAsync(GetByIdentityRequest GetByIdentityRequest, object userState) {
            if ((this.getByIdentityOperationCompleted == null)) {
                this.getByIdentityOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetByIdentityOperationCompleted);
            }
            this.InvokeAsync("getByIdentity", new object[] {
                        GetByIdentityRequest}, this.getByIdentityOperationCompleted, userState);
        }
        
        private void OngetByIdentityOperationCompleted(object arg) {
            if ((this.getByIdentityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getByIdentityCompleted(this, new getByIdentityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetByIdentitiesReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public UserDTO[] getByIdentities([System.Xml.Serialization.XmlArrayItemAttribute("userIds", IsNullable=false)] UserIdentityDTO[] GetByIdentitiesRequest) {
            object[] results = this.Invoke("getByIdentities", new object[] {
                        GetByIdentitiesRequest});
            return ((UserDTO[])(results[0]));
        }
        
        public void getByIdentitiesAsync(UserIdentityDTO[] GetByIdentitiesRequest) {
            this.getByIdentitiesAsync(GetByIdentitiesRequest, null);
        }
        
        public void getByIdentitiesAsync(UserIdentityDTO[] GetByIdentitiesRequest, object userState) {
            if ((this.getByIdentitiesOperationCompleted == null)) {
                this.getByIdentitiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetByIdentitiesOperationCompleted);
            }
            this.InvokeAsync("getByIdentities", new object[] {
                        GetByIdentitiesRequest}, this.getByIdentitiesOperationCompleted, userState);
        }
        
        private void OngetByIdentitiesOperationCompleted(object arg) {
            if ((this.getByIdentitiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getByIdentitiesCompleted(this, new getByIdentitiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply update(UpdateRequest UpdateRequest) {
            object[] results = this.Invoke("update", new object[] {
                        UpdateRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void updateAsync(UpdateRequest UpdateRequest) {
            this.updateAsync(UpdateRequest, null);
        }
        
        public void updateAsync(UpdateRequest UpdateRequest, object userState) {
            if ((this.updateOperationCompleted == null)) {
                this.updateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateOperationCompleted);
            }
            this.InvokeAsync("update", new object[] {
                        UpdateRequest}, this.updateOperationCompleted, userState);
        }
        
        private void OnupdateOperationCompleted(object arg) {
            if ((this.updateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateCompleted(this, new updateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateReply")]
        public CreateReply create(CreateRequest CreateRequest) {
            object[] results = this.Invoke("create", new object[] {
                        CreateRequest});
            return ((CreateReply)(results[0]));
        }
        
        public void createAsync(CreateRequest CreateRequest) {
            this.createAsync(CreateRequest, null);
        }
        
        public void createAsync(CreateRequest CreateRequest, object userState) {
            if ((this.createOperationCompleted == null)) {
                this.createOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateOperationCompleted);
            }
            this.InvokeAsync("create", new object[] {
                        CreateRequest}, this.createOperationCompleted, userState);
        }
        
        private void OncreateOperationCompleted(object arg) {
            if ((this.createCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createCompleted(this, new createCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply delete(DeleteRequest DeleteRequest) {
            object[] results = this.Invoke("delete", new object[] {
                        DeleteRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void deleteAsync(DeleteRequest DeleteRequest) {
            this.deleteAsync(DeleteRequest, null);
        }
        
        public void deleteAsync(DeleteRequest DeleteRequest, object userState) {
            if ((this.deleteOperationCompleted == null)) {
                this.deleteOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteOperationCompleted);
            }
            this.InvokeAsync("delete", new object[] {
                        DeleteRequest}, this.deleteOperationCompleted, userState);
        }
        
        private void OndeleteOperationCompleted(object arg) {
            if ((this.deleteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteCompleted(this, new deleteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDeviceListReply")]
        public GetDeviceListReply getDeviceList(GetDeviceListRequest GetDeviceListRequest) {
            object[] results = this.Invoke("getDeviceList", new object[] {
                        GetDeviceListRequest});
            return ((GetDeviceListReply)(results[0]));
        }
        
        public void getDeviceListAsync(GetDeviceListRequest GetDeviceListRequest) {
            this.getDeviceListAsync(GetDeviceListRequest, null);
        }
        
        public void getDeviceListAsync(GetDeviceListRequest GetDeviceListRequest, object userState) {
            if ((this.getDeviceListOperationCompleted == null)) {
                this.getDeviceListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDeviceListOperationCompleted);
            }
            this.InvokeAsync("getDeviceList", new object[] {
                        GetDeviceListRequest}, this.getDeviceListOperationCompleted, userState);
        }
        
        private void OngetDeviceListOperationCompleted(object arg) {
            if ((this.getDeviceListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDeviceListCompleted(this, new getDeviceListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply setPreferredDevice(SetPreferredDeviceRequest SetPreferredDeviceRequest) {
            object[] results = this.Invoke("setPreferredDevice", new object[] {
                        SetPreferredDeviceRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void setPreferredDeviceAsync(SetPreferredDeviceRequest SetPreferredDeviceRequest) {
            this.setPreferredDeviceAsync(SetPreferredDeviceRequest, null);
        }
        
        public void setPreferredDeviceAsync(SetPreferredDeviceRequest SetPreferredDeviceRequest, object userState) {
            if ((this.setPreferredDeviceOperationCompleted == null)) {
                this.setPreferredDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetPreferredDeviceOperationCompleted);
            }
            this.InvokeAsync("setPreferredDevice", new object[] {
                        SetPreferredDeviceRequest}, this.setPreferredDeviceOperationCompleted, userState);
        }
        
        private void OnsetPreferredDeviceOperationCompleted(object arg) {
            if ((this.setPreferredDeviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setPreferredDeviceCompleted(this, new setPreferredDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply setPreferredTarget(SetPreferredTargetRequest SetPreferredTargetRequest) {
            object[] results = this.Invoke("setPreferredTarget", new object[] {
                        SetPreferredTargetRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void setPreferredTargetAsync(SetPreferredTargetRequest SetPreferredTargetRequest) {
            this.setPreferredTargetAsync(SetPreferredTargetRequest, null);
        }
        
        public void setPreferredTargetAsync(SetPreferredTargetRequest SetPreferredTargetRequest, object userState) {
            if ((this.setPreferredTargetOperationCompleted == null)) {
                this.setPreferredTargetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetPreferredTargetOperationCompleted);
            }
            this.InvokeAsync("setPreferredTarget", new object[] {
                        SetPreferredTargetRequest}, this.setPreferredTargetOperationCompleted, userState);
        }
        
        private void OnsetPreferredTargetOperationCompleted(object arg) {
            if ((this.setPreferredTargetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setPreferredTargetCompleted(this, new setPreferredTargetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply setPreferredTargetAndDevice(SetPreferredTargetAndDeviceRequest SetPreferredTargetAndDeviceRequest) {
            object[] results = this.Invoke("setPreferredTargetAndDevice", new object[] {
                        SetPreferredTargetAndDeviceRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void setPreferredTargetAndDeviceAsync(SetPreferredTargetAndDeviceRequest SetPreferredTargetAndDeviceRequest) {
            this.setPreferredTargetAndDeviceAsync(SetPreferredTargetAndDeviceRequest, null);
        }
        
        public void setPreferredTargetAndDeviceAsync(SetPreferredTargetAndDeviceRequest SetPreferredTargetAndDeviceRequest, object userState) {
            if ((this.setPreferredTargetAndDeviceOperationCompleted == null)) {
                this.setPreferredTargetAndDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetPreferredTargetAndDeviceOperationCompleted);
            }
            this.InvokeAsync("setPreferredTargetAndDevice", new object[] {
                        SetPreferredTargetAndDeviceRequest}, this.setPreferredTargetAndDeviceOperationCompleted, userState);
        }
        
        private void OnsetPreferredTargetAndDeviceOperationCompleted(object arg) {
            if ((this.setPreferredTargetAndDeviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setPreferredTargetAndDeviceCompleted(this, new setPreferredTargetAndDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply setOneNumberServiceDevice(SetOneNumberServiceDeviceRequest SetOneNumberServiceDeviceRequest) {
            object[] results = this.Invoke("setOneNumberServiceDevice", new object[] {
                        SetOneNumberServiceDeviceRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void setOneNumberServiceDeviceAsync(SetOneNumberServiceDeviceRequest SetOneNumberServiceDeviceRequest) {
            this.setOneNumberServiceDeviceAsync(SetOneNumberServiceDeviceRequest, null);
        }
        
        public void setOneNumberServiceDeviceAsync(SetOneNumberServiceDeviceRequest SetOneNumberServiceDeviceRequest, object userState) {
            if ((this.setOneNumberServiceDeviceOperationCompleted == null)) {
                this.setOneNumberServiceDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetOneNumberServiceDeviceOperationCompleted);
            }
            this.InvokeAsync("setOneNumberServiceDevice", new object[] {
                        SetOneNumberServiceDeviceRequest}, this.setOneNumberServiceDeviceOperationCompleted, userState);
        }
        
        private void OnsetOneNumberServiceDeviceOperationCompleted(object arg) {
            if ((this.setOneNumberServiceDeviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setOneNumberServiceDeviceCompleted(this, new setOneNumberServiceDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply setAssociatedDevices(SetAssociatedDevicesRequest SetAssociatedDevicesRequest) {
            object[] results = this.Invoke("setAssociatedDevices", new object[] {
                        SetAssociatedDevicesRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void setAssociatedDevicesAsync(SetAssociatedDevicesRequest SetAssociatedDevicesRequest) {
            this.setAssociatedDevicesAsync(SetAssociatedDevicesRequest, null);
        }
        
        public void setAssociatedDevicesAsync(SetAssociatedDevicesRequest SetAssociatedDevicesRequest, object userState) {
            if ((this.setAssociatedDevicesOperationCompleted == null)) {
                this.setAssociatedDevicesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetAssociatedDevicesOperationCompleted);
            }
            this.InvokeAsync("setAssociatedDevices", new object[] {
                        SetAssociatedDevicesRequest}, this.setAssociatedDevicesOperationCompleted, userState);
        }
        
        private void OnsetAssociatedDevicesOperationCompleted(object arg) {
            if ((this.setAssociatedDevicesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setAssociatedDevicesCompleted(this, new setAssociatedDevicesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateAssociatedDeviceReply")]
        public CreateAssociatedDeviceReply createAssociatedDevice(CreateAssociatedDeviceRequest CreateAssociatedDeviceRequest) {
            object[] results = this.Invoke("createAssociatedDevice", new object[] {
                        CreateAssociatedDeviceRequest});
            return ((CreateAssociatedDeviceReply)(results[0]));
        }
        
        public void createAssociatedDeviceAsync(CreateAssociatedDeviceRequest CreateAssociatedDeviceRequest) {
            this.createAssociatedDeviceAsync(CreateAssociatedDeviceRequest, null);
        }
        
        public void createAssociatedDeviceAsync(CreateAssociatedDeviceRequest CreateAssociatedDeviceRequest, object userState) {
            if ((this.createAssociatedDeviceOperationCompleted == null)) {
                this.createAssociatedDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateAssociatedDeviceOperationCompleted);
            }
            this.InvokeAsync("createAssociatedDevice", new object[] {
                        CreateAssociatedDeviceRequest}, this.createAssociatedDeviceOperationCompleted, userState);
        }
        
        private void OncreateAssociatedDeviceOperationCompleted(object arg) {
            if ((this.createAssociatedDeviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createAssociatedDeviceCompleted(this, new createAssociatedDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply deleteAssociatedDevice(DeleteAssociatedDeviceRequest DeleteAssociatedDeviceRequest) {
            object[] results = this.Invoke("deleteAssociatedDevice", new object[] {
                        DeleteAssociatedDeviceRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void deleteAssociatedDeviceAsync(DeleteAssociatedDeviceRequest DeleteAssociatedDeviceRequest) {
            this.deleteAssociatedDeviceAsync(DeleteAssociatedDeviceRequest, null);
        }
        
        public void deleteAssociatedDeviceAsync(DeleteAssociatedDeviceRequest DeleteAssociatedDeviceRequest, object userState) {
            if ((this.deleteAssociatedDeviceOperationCompleted == null)) {
                this.deleteAssociatedDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteAssociatedDeviceOperationCompleted);
            }
            this.InvokeAsync("deleteAssociatedDevice", new object[] {
                        DeleteAssociatedDeviceRequest}, this.deleteAssociatedDeviceOperationCompleted, userState);
        }
        
        private void OndeleteAssociatedDeviceOperationCompleted(object arg) {
            if ((this.deleteAssociatedDeviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteAssociatedDeviceCompleted(this, new deleteAssociatedDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply updateDevice(UpdateDeviceRequest UpdateDeviceRequest) {
            object[] results = this.Invoke("updateDevice", new object[] {
                        UpdateDeviceRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void updateDeviceAsync(UpdateDeviceRequest UpdateDeviceRequest) {
            this.updateDeviceAsync(UpdateDeviceRequest, null);
        }
        
        public void updateDeviceAsync(UpdateDeviceRequest UpdateDeviceRequest, object userState) {
            if ((this.updateDeviceOperationCompleted == null)) {
                this.updateDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateDeviceOperationCompleted);
            }
            this.InvokeAsync("updateDevice", new object[] {
                        UpdateDeviceRequest}, this.updateDeviceOperationCompleted, userState);
        }
        
        private void OnupdateDeviceOperationCompleted(object arg) {
            if ((this.updateDeviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateDeviceCompleted(this, new updateDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply createOrUpdateNamedDeviceList(CreateOrUpdateNamedDeviceListRequest CreateOrUpdateNamedDeviceListRequest) {
            object[] results = this.Invoke("createOrUpdateNamedDeviceList", new object[] {
                        CreateOrUpdateNamedDeviceListRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void createOrUpdateNamedDeviceListAsync(CreateOrUpdateNamedDeviceListRequest CreateOrUpdateNamedDeviceListRequest) {
            this.createOrUpdateNamedDeviceListAsync(CreateOrUpdateNamedDeviceListRequest, null);
        }
        
        public void createOrUpdateNamedDeviceListAsync(CreateOrUpdateNamedDeviceListRequest CreateOrUpdateNamedDeviceListRequest, object userState) {
            if ((this.createOrUpdateNamedDeviceListOperationCompleted == null)) {
                this.createOrUpdateNamedDeviceListOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateOrUpdateNamedDeviceListOperationCompleted);
            }
            this.InvokeAsync("createOrUpdateNamedDeviceList", new object[] {
                        CreateOrUpdateNamedDeviceListRequest}, this.createOrUpdateNamedDeviceListOperationCompleted, userState);
        }
        
        private void OncreateOrUpdateNamedDeviceListOperationCompleted(object arg) {
            if ((this.createOrUpdateNamedDeviceListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createOrUpdateNamedDeviceListCompleted(this, new createOrUpdateNamedDeviceListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply deleteNamedDeviceList(DeleteNamedDeviceListRequest DeleteNamedDeviceListRequest) {
            object[] results = this.Invoke("deleteNamedDeviceList", new object[] {
                        DeleteNamedDeviceListRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void deleteNamedDeviceListAsync(DeleteNamedDeviceListRequest DeleteNamedDeviceListRequest) {
            this.deleteNamedDeviceListAsync(DeleteNamedDeviceListRequest, null);
        }
        
        public void deleteNamedDeviceListAsync(DeleteNamedDeviceListRequest DeleteNamedDeviceListRequest, object userState) {
            if ((this.deleteNamedDeviceListOperationCompleted == null)) {
                this.deleteNamedDeviceListOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteNamedDeviceListOperationCompleted);
            }
            this.InvokeAsync("deleteNamedDeviceList", new object[] {
                        DeleteNamedDeviceListRequest}, this.deleteNamedDeviceListOperationCompleted, userState);
        }
        
        private void OndeleteNamedDeviceListOperationCompleted(object arg) {
            if ((this.deleteNamedDeviceListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteNamedDeviceListCompleted(this, new deleteNamedDeviceListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply setPreferredNamedDeviceList(SetPreferredNamedDeviceListRequest SetPreferredNamedDeviceListRequest) {
            object[] results = this.Invoke("setPreferredNamedDeviceList", new object[] {
                        SetPreferredNamedDeviceListRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void setPreferredNamedDeviceListAsync(SetPreferredNamedDeviceListRequest SetPreferredNamedDeviceListRequest) {
            this.setPreferredNamedDeviceListAsync(SetPreferredNamedDeviceListRequest, null);
        }
        
        public void setPreferredNamedDeviceListAsync(SetPreferredNamedDeviceListRequest SetPreferredNamedDeviceListRequest, object userState) {
            if ((this.setPreferredNamedDeviceListOperationCompleted == null)) {
                this.setPreferredNamedDeviceListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetPreferredNamedDeviceListOperationCompleted);
            }
            this.InvokeAsync("setPreferredNamedDeviceList", new object[] {
                        SetPreferredNamedDeviceListRequest}, this.setPreferredNamedDeviceListOperationCompleted, userState);
        }
        
        private void OnsetPreferredNamedDeviceListOperationCompleted(object arg) {
            if ((this.setPreferredNamedDeviceListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setPreferredNamedDeviceListCompleted(this, new setPreferredNamedDeviceListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply setHomeTimeZone(SetHomeTimeZoneRequest SetHomeTimeZoneRequest) {
            object[] results = this.Invoke("setHomeTimeZone", new object[] {
                        SetHomeTimeZoneRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void setHomeTimeZoneAsync(SetHomeTimeZoneRequest SetHomeTimeZoneRequest) {
            this.setHomeTimeZoneAsync(SetHomeTimeZoneRequest, null);
        }
        
        public void setHomeTimeZoneAsync(SetHomeTimeZoneRequest SetHomeTimeZoneRequest, object userState) {
            if ((this.setHomeTimeZoneOperationCompleted == null)) {
                this.setHomeTimeZoneOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetHomeTimeZoneOperationCompleted);
            }
            this.InvokeAsync("setHomeTimeZone", new object[] {
                        SetHomeTimeZoneRequest}, this.setHomeTimeZoneOperationCompleted, userState);
        }
        
        private void OnsetHomeTimeZoneOperationCompleted(object arg) {
            if ((this.setHomeTimeZoneCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setHomeTimeZoneCompleted(this, new setHomeTimeZoneCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply setCurrentTimeZone(SetCurrentTimeZoneRequest SetCurrentTimeZoneRequest) {
            object[] results = this.Invoke("setCurrentTimeZone", new object[] {
                        SetCurrentTimeZoneRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void setCurrentTimeZoneAsync(SetCurrentTimeZoneRequest SetCurrentTimeZoneRequest) {
            this.setCurrentTimeZoneAsync(SetCurrentTimeZoneRequest, null);
        }
        
        public void setCurrentTimeZoneAsync(SetCurrentTimeZoneRequest SetCurrentTimeZoneRequest, object userState) {
            if ((this.setCurrentTimeZoneOperationCompleted == null)) {
                this.setCurrentTimeZoneOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetCurrentTimeZoneOperationCompleted);
            }
            this.InvokeAsync("setCurrentTimeZone", new object[] {
                        SetCurrentTimeZoneRequest}, this.setCurrentTimeZoneOperationCompleted, userState);
        }
        
        private void OnsetCurrentTimeZoneOperationCompleted(object arg) {
            if ((this.setCurrentTimeZoneCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setCurrentTimeZoneCompleted(this, new setCurrentTimeZoneCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply setDefaultLocale(SetDefaultLocaleRequest SetDefaultLocaleRequest) {
            object[] results = this.Invoke("setDefaultLocale", new object[] {
                        SetDefaultLocaleRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void setDefaultLocaleAsync(SetDefaultLocaleRequest SetDefaultLocaleRequest) {
            this.setDefaultLocaleAsync(SetDefaultLocaleRequest, null);
        }
        
        public void setDefaultLocaleAsync(SetDefaultLocaleRequest SetDefaultLocaleRequest, object userState) {
            if ((this.setDefaultLocaleOperationCompleted == null)) {
                this.setDefaultLocaleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetDefaultLocaleOperationCompleted);
            }
            this.InvokeAsync("setDefaultLocale", new object[] {
                        SetDefaultLocaleRequest}, this.setDefaultLocaleOperationCompleted, userState);
        }
        
        private void OnsetDefaultLocaleOperationCompleted(object arg) {
            if ((this.setDefaultLocaleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setDefaultLocaleCompleted(this, new setDefaultLocaleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("GetCustomAttributesReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public KeyValuesPairDTO[] getCustomAttributes(GetCustomAttributesRequest GetCustomAttributesRequest) {
            object[] results = this.Invoke("getCustomAttributes", new object[] {
                        GetCustomAttributesRequest});
            return ((KeyValuesPairDTO[])(results[0]));
        }
        
        public void getCustomAttributesAsync(GetCustomAttributesRequest GetCustomAttributesRequest) {
            this.getCustomAttributesAsync(GetCustomAttributesRequest, null);
        }
        
        public void getCustomAttributesAsync(GetCustomAttributesRequest GetCustomAttributesRequest, object userState) {
            if ((this.getCustomAttributesOperationCompleted == null)) {
                this.getCustomAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCustomAttributesOperationCompleted);
            }
            this.InvokeAsync("getCustomAttributes", new object[] {
                        GetCustomAttributesRequest}, this.getCustomAttributesOperationCompleted, userState);
        }
        
        private void OngetCustomAttributesOperationCompleted(object arg) {
            if ((this.getCustomAttributesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCustomAttributesCompleted(this, new getCustomAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply setCustomAttributes(SetCustomAttributesRequest SetCustomAttributesRequest) {
            object[] results = this.Invoke("setCustomAttributes", new object[] {
                        SetCustomAttributesRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void setCustomAttributesAsync(SetCustomAttributesRequest SetCustomAttributesRequest) {
            this.setCustomAttributesAsync(SetCustomAttributesRequest, null);
        }
        
        public void setCustomAttributesAsync(SetCustomAttributesRequest SetCustomAttributesRequest, object userState) {
            if ((this.setCustomAttributesOperationCompleted == null)) {
                this.setCustomAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetCustomAttributesOperationCompleted);
            }
            this.InvokeAsync("setCustomAttributes", new object[] {
                        SetCustomAttributesRequest}, this.setCustomAttributesOperationCompleted, userState);
        }
        
        private void OnsetCustomAttributesOperationCompleted(object arg) {
            if ((this.setCustomAttributesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setCustomAttributesCompleted(this, new setCustomAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RetrieveByAccountNameReply")]
        public RetrieveByAccountNameReply retrieveByAccountName(RetrieveByAccountNameRequest RetrieveByAccountNameRequest) {
            object[] results = this.Invoke("retrieveByAccountName", new object[] {
                        RetrieveByAccountNameRequest});
            return ((RetrieveByAccountNameReply)(results[0]));
        }
        
        public void retrieveByAccountNameAsync(RetrieveByAccountNameRequest RetrieveByAccountNameRequest) {
            this.retrieveByAccountNameAsync(RetrieveByAccountNameRequest, null);
        }
        
        public void retrieveByAccountNameAsync(RetrieveByAccountNameRequest RetrieveByAccountNameRequest, object userState) {
            if ((this.retrieveByAccountNameOperationCompleted == null)) {
                this.retrieveByAccountNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnretrieveByAccountNameOperationCompleted);
            }
            this.InvokeAsync("retrieveByAccountName", new object[] {
                        RetrieveByAccountNameRequest}, this.retrieveByAccountNameOperationCompleted, userState);
        }
        
        private void OnretrieveByAccountNameOperationCompleted(object arg) {
            if ((this.retrieveByAccountNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.retrieveByAccountNameCompleted(this, new retrieveByAccountNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("FindUsersReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public UserDTO[] findUsers(FindUsersRequest FindUsersRequest) {
            object[] results = this.Invoke("findUsers", new object[] {
                        FindUsersRequest});
            return ((UserDTO[])(results[0]));
        }
        
        public void findUsersAsync(FindUsersRequest FindUsersRequest) {
            this.findUsersAsync(FindUsersRequest, null);
        }
        
        public void findUsersAsync(FindUsersRequest FindUsersRequest, object userState) {
            if ((this.findUsersOperationCompleted == null)) {
                this.findUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindUsersOperationCompleted);
            }
            this.InvokeAsync("findUsers", new object[] {
                        FindUsersRequest}, this.findUsersOperationCompleted, userState);
        }
        
        private void OnfindUsersOperationCompleted(object arg) {
            if ((this.findUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findUsersCompleted(this, new findUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("FindUsersByDisplayNameReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public UserDTO[] findUsersByDisplayName(FindUsersByDisplayNameRequest FindUsersByDisplayNameRequest) {
            object[] results = this.Invoke("findUsersByDisplayName", new object[] {
                        FindUsersByDisplayNameRequest});
            return ((UserDTO[])(results[0]));
        }
        
        public void findUsersByDisplayNameAsync(FindUsersByDisplayNameRequest FindUsersByDisplayNameRequest) {
            this.findUsersByDisplayNameAsync(FindUsersByDisplayNameRequest, null);
        }
        
        public void findUsersByDisplayNameAsync(FindUsersByDisplayNameRequest FindUsersByDisplayNameRequest, object userState) {
            if ((this.findUsersByDisplayNameOperationCompleted == null)) {
                this.findUsersByDisplayNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindUsersByDisplayNameOperationCompleted);
            }
            this.InvokeAsync("findUsersByDisplayName", new object[] {
                        FindUsersByDisplayNameRequest}, this.findUsersByDisplayNameOperationCompleted, userState);
        }
        
        private void OnfindUsersByDisplayNameOperationCompleted(object arg) {
            if ((this.findUsersByDisplayNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findUsersByDisplayNameCompleted(this, new findUsersByDisplayNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("FindUsersByAssignedDeviceAddressReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public UserDTO[] findUsersByAssignedDeviceAddress(FindUsersByAssignedDeviceAddressRequest FindUsersByAssignedDeviceAddressRequest) {
            object[] results = this.Invoke("findUsersByAssignedDeviceAddress", new object[] {
                        FindUsersByAssignedDeviceAddressRequest});
            return ((UserDTO[])(results[0]));
        }
        
        public void findUsersByAssignedDeviceAddressAsync(FindUsersByAssignedDeviceAddressRequest FindUsersByAssignedDeviceAddressRequest) {
            this.findUsersByAssignedDeviceAddressAsync(FindUsersByAssignedDeviceAddressRequest, null);
        }
        
        public void findUsersByAssignedDeviceAddressAsync(FindUsersByAssignedDeviceAddressRequest FindUsersByAssignedDeviceAddressRequest, object userState) {
            if ((this.findUsersByAssignedDeviceAddressOperationCompleted == null)) {
                this.findUsersByAssignedDeviceAddressOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindUsersByAssignedDeviceAddressOperationCompleted);
            }
            this.InvokeAsync("findUsersByAssignedDeviceAddress", new object[] {
                        FindUsersByAssignedDeviceAddressRequest}, this.findUsersByAssignedDeviceAddressOperationCompleted, userState);
        }
        
        private void OnfindUsersByAssignedDeviceAddressOperationCompleted(object arg) {
            if ((this.findUsersByAssignedDeviceAddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findUsersByAssignedDeviceAddressCompleted(this, new findUsersByAssignedDeviceAddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("FindUsersByOneNumberServiceDeviceAddressReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public UserDTO[] findUsersByOneNumberServiceDeviceAddress(FindUsersByOneNumberServiceDeviceAddressRequest FindUsersByOneNumberServiceDeviceAddressRequest) {
            object[] results = this.Invoke("findUsersByOneNumberServiceDeviceAddress", new object[] {
                        FindUsersByOneNumberServiceDeviceAddressRequest});
            return ((UserDTO[])(results[0]));
        }
        
        public void findUsersByOneNumberServiceDeviceAddressAsync(FindUsersByOneNumberServiceDeviceAddressRequest FindUsersByOneNumberServiceDeviceAddressRequest) {
            this.findUsersByOneNumberServiceDeviceAddressAsync(FindUsersByOneNumberServiceDeviceAddressRequest, null);
        }
        
        public void findUsersByOneNumberServiceDeviceAddressAsync(FindUsersByOneNumberServiceDeviceAddressRequest FindUsersByOneNumberServiceDeviceAddressRequest, object userState) {
            if ((this.findUsersByOneNumberServiceDeviceAddressOperationCompleted == null)) {
                this.findUsersByOneNumberServiceDeviceAddressOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindUsersByOneNumberServiceDeviceAddressOperationCompleted);
            }
            this.InvokeAsync("findUsersByOneNumberServiceDeviceAddress", new object[] {
                        FindUsersByOneNumberServiceDeviceAddressRequest}, this.findUsersByOneNumberServiceDeviceAddressOperationCompleted, userState);
        }
        
        private void OnfindUsersByOneNumberServiceDeviceAddressOperationCompleted(object arg) {
            if ((this.findUsersByOneNumberServiceDeviceAddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findUsersByOneNumberServiceDeviceAddressCompleted(this, new findUsersByOneNumberServiceDeviceAddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("FindUsersByVanityCodeStringReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public UserDTO[] findUsersByVanityCodeString(FindUsersByVanityCodeStringRequest FindUsersByVanityCodeStringRequest) {
            object[] results = this.Invoke("findUsersByVanityCodeString", new object[] {
                        FindUsersByVanityCodeStringRequest});
            return ((UserDTO[])(results[0]));
        }
        
        public void findUsersByVanityCodeStringAsync(FindUsersByVanityCodeStringRequest FindUsersByVanityCodeStringRequest) {
            this.findUsersByVanityCodeStringAsync(FindUsersByVanityCodeStringRequest, null);
        }
        
        public void findUsersByVanityCodeStringAsync(FindUsersByVanityCodeStringRequest FindUsersByVanityCodeStringRequest, object userState) {
            if ((this.findUsersByVanityCodeStringOperationCompleted == null)) {
                this.findUsersByVanityCodeStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindUsersByVanityCodeStringOperationCompleted);
            }
            this.InvokeAsync("findUsersByVanityCodeString", new object[] {
                        FindUsersByVanityCodeStringRequest}, this.findUsersByVanityCodeStringOperationCompleted, userState);
        }
        
        private void OnfindUsersByVanityCodeStringOperationCompleted(object arg) {
            if ((this.findUsersByVanityCodeStringCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findUsersByVanityCodeStringCompleted(this, new findUsersByVanityCodeStringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("FindUsersByVanityCodeNumberReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public UserDTO[] findUsersByVanityCodeNumber(FindUsersByVanityCodeNumberRequest FindUsersByVanityCodeNumberRequest) {
            object[] results = this.Invoke("findUsersByVanityCodeNumber", new object[] {
                        FindUsersByVanityCodeNumberRequest});
            return ((UserDTO[])(results[0]));
        }
        
        public void findUsersByVanityCodeNumberAsync(FindUsersByVanityCodeNumberRequest FindUsersByVanityCodeNumberRequest) {
            this.findUsersByVanityCodeNumberAsync(FindUsersByVanityCodeNumberRequest, null);
        }
        
        public void findUsersByVanityCodeNumberAsync(FindUsersByVanityCodeNumberRequest FindUsersByVanityCodeNumberRequest, object userState) {
            if ((this.findUsersByVanityCodeNumberOperationCompleted == null)) {
                this.findUsersByVanityCodeNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindUsersByVanityCodeNumberOperationCompleted);
            }
            this.InvokeAsync("findUsersByVanityCodeNumber", new object[] {
                        FindUsersByVanityCodeNumberRequest}, this.findUsersByVanityCodeNumberOperationCompleted, userState);
        }
        
        private void OnfindUsersByVanityCodeNumberOperationCompleted(object arg) {
            if ((this.findUsersByVanityCodeNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findUsersByVanityCodeNumberCompleted(this, new findUsersByVanityCodeNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply setExternalIdentifier(SetExternalIdentifierRequest SetExternalIdentifierRequest) {
            object[] results = this.Invoke("setExternalIdentifier", new object[] {
                        SetExternalIdentifierRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void setExternalIdentifierAsync(SetExternalIdentifierRequest SetExternalIdentifierRequest) {
            this.setExternalIdentifierAsync(SetExternalIdentifierRequest, null);
        }
        
        public void setExternalIdentifierAsync(SetExternalIdentifierRequest SetExternalIdentifierRequest, object userState) {
            if ((this.setExternalIdentifierOperationCompleted == null)) {
                this.setExternalIdentifierOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetExternalIdentifierOperationCompleted);
            }
            this.InvokeAsync("setExternalIdentifier", new object[] {
                        SetExternalIdentifierRequest}, this.setExternalIdentifierOperationCompleted, userState);
        }
        
        private void OnsetExternalIdentifierOperationCompleted(object arg) {
            if ((this.setExternalIdentifierCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setExternalIdentifierCompleted(this, new setExternalIdentifierCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply deleteExternalIdentifier(DeleteExternalIdentifierRequest DeleteExternalIdentifierRequest) {
            object[] results = this.Invoke("deleteExternalIdentifier", new object[] {
                        DeleteExternalIdentifierRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void deleteExternalIdentifierAsync(DeleteExternalIdentifierRequest DeleteExternalIdentifierRequest) {
            this.deleteExternalIdentifierAsync(DeleteExternalIdentifierRequest, null);
        }
        
        public void deleteExternalIdentifierAsync(DeleteExternalIdentifierRequest DeleteExternalIdentifierRequest, object userState) {
            if ((this.deleteExternalIdentifierOperationCompleted == null)) {
                this.deleteExternalIdentifierOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteExternalIdentifierOperationCompleted);
            }
            this.InvokeAsync("deleteExternalIdentifier", new object[] {
                        DeleteExternalIdentifierRequest}, this.deleteExternalIdentifierOperationCompleted, userState);
        }
        
        private void OndeleteExternalIdentifierOperationCompleted(object arg) {
            if ((this.deleteExternalIdentifierCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteExternalIdentifierCompleted(this, new deleteExternalIdentifierCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("AddANIIdentifierReply")]
        public AddANIIdentifierReply addANIIdentifier(AddANIIdentifierRequest AddANIIdentifierRequest) {
            object[] results = this.Invoke("addANIIdentifier", new object[] {
                        AddANIIdentifierRequest});
            return ((AddANIIdentifierReply)(results[0]));
        }
        
        public void addANIIdentifierAsync(AddANIIdentifierRequest AddANIIdentifierRequest) {
            this.addANIIdentifierAsync(AddANIIdentifierRequest, null);
        }
        
        public void addANIIdentifierAsync(AddANIIdentifierRequest AddANIIdentifierRequest, object userState) {
            if ((this.addANIIdentifierOperationCompleted == null)) {
                this.addANIIdentifierOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddANIIdentifierOperationCompleted);
            }
            this.InvokeAsync("addANIIdentifier", new object[] {
                        AddANIIdentifierRequest}, this.addANIIdentifierOperationCompleted, userState);
        }
        
        private void OnaddANIIdentifierOperationCompleted(object arg) {
            if ((this.addANIIdentifierCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addANIIdentifierCompleted(this, new addANIIdentifierCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceReply")]
        public ServiceReply deleteANIIdentifier(DeleteANIIdentifierRequest DeleteANIIdentifierRequest) {
            object[] results = this.Invoke("deleteANIIdentifier", new object[] {
                        DeleteANIIdentifierRequest});
            return ((ServiceReply)(results[0]));
        }
        
        public void deleteANIIdentifierAsync(DeleteANIIdentifierRequest DeleteANIIdentifierRequest) {
            this.deleteANIIdentifierAsync(DeleteANIIdentifierRequest, null);
        }
        
        public void deleteANIIdentifierAsync(DeleteANIIdentifierRequest DeleteANIIdentifierRequest, object userState) {
            if ((this.deleteANIIdentifierOperationCompleted == null)) {
                this.deleteANIIdentifierOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteANIIdentifierOperationCompleted);
            }
            this.InvokeAsync("deleteANIIdentifier", new object[] {
                        DeleteANIIdentifierRequest}, this.deleteANIIdentifierOperationCompleted, userState);
        }
        
        private void OndeleteANIIdentifierOperationCompleted(object arg) {
            if ((this.deleteANIIdentifierCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteANIIdentifierCompleted(this, new deleteANIIdentifierCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetExternalIdentifiersReply")]
        public GetExternalIdentifiersReply getExternalIdentifiers(GetExternalIdentifiersRequest GetExternalIdentifiersRequest) {
            object[] results = this.Invoke("getExternalIdentifiers", new object[] {
                        GetExternalIdentifiersRequest});
            return ((GetExternalIdentifiersReply)(results[0]));
        }
        
        public void getExternalIdentifiersAsync(GetExternalIdentifiersRequest GetExternalIdentifiersRequest) {
            this.getExternalIdentifiersAsync(GetExternalIdentifiersRequest, null);
        }
        
        public void getExternalIdentifiersAsync(GetExternalIdentifiersRequest GetExternalIdentifiersRequest, object userState) {
            if ((this.getExternalIdentifiersOperationCompleted == null)) {
                this.getExternalIdentifiersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetExternalIdentifiersOperationCompleted);
            }
            this.InvokeAsync("getExternalIdentifiers", new object[] {
                        GetExternalIdentifiersRequest}, this.getExternalIdentifiersOperationCompleted, userState);
        }
        
        private void OngetExternalIdentifiersOperationCompleted(object arg) {
            if ((this.getExternalIdentifiersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getExternalIdentifiersCompleted(this, new getExternalIdentifiersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RetrieveByExternalIdentifierReply")]
        public RetrieveByExternalIdentifierReply retrieveByExternalIdentifier(RetrieveByExternalIdentifierRequest RetrieveByExternalIdentifierRequest) {
            object[] results = this.Invoke("retrieveByExternalIdentifier", new object[] {
                        RetrieveByExternalIdentifierRequest});
            return ((RetrieveByExternalIdentifierReply)(results[0]));
        }
        
        public void retrieveByExternalIdentifierAsync(RetrieveByExternalIdentifierRequest RetrieveByExternalIdentifierRequest) {
            this.retrieveByExternalIdentifierAsync(RetrieveByExternalIdentifierRequest, null);
        }
        
        public void retrieveByExternalIdentifierAsync(RetrieveByExternalIdentifierRequest RetrieveByExternalIdentifierRequest, object userState) {
            if ((this.retrieveByExternalIdentifierOperationCompleted == null)) {
                this.retrieveByExternalIdentifierOperationCompleted = new System.Threading.SendOrPostCallback(this.OnretrieveByExternalIdentifierOperationCompleted);
            }
            this.InvokeAsync("retrieveByExternalIdentifier", new object[] {
                        RetrieveByExternalIdentifierRequest}, this.retrieveByExternalIdentifierOperationCompleted, userState);
        }
        
        private void OnretrieveByExternalIdentifierOperationCompleted(object arg) {
            if ((this.retrieveByExternalIdentifierCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.retrieveByExternalIdentifierCompleted(this, new retrieveByExternalIdentifierCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("RetrieveByExternalIdentifiersReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public UserDTO[] retrieveByExternalIdentifiers(RetrieveByExternalIdentifiersRequest RetrieveByExternalIdentifiersRequest) {
            object[] results = this.Invoke("retrieveByExternalIdentifiers", new object[] {
                        RetrieveByExternalIdentifiersRequest});
            return ((UserDTO[])(results[0]));
        }
        
        public void retrieveByExternalIdentifiersAsync(RetrieveByExternalIdentifiersRequest RetrieveByExternalIdentifiersRequest) {
            this.retrieveByExternalIdentifiersAsync(RetrieveByExternalIdentifiersRequest, null);
        }
        
        public void retrieveByExternalIdentifiersAsync(RetrieveByExternalIdentifiersRequest RetrieveByExternalIdentifiersRequest, object userState) {
            if ((this.retrieveByExternalIdentifiersOperationCompleted == null)) {
                this.retrieveByExternalIdentifiersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnretrieveByExternalIdentifiersOperationCompleted);
            }
            this.InvokeAsync("retrieveByExternalIdentifiers", new object[] {
                        RetrieveByExternalIdentifiersRequest}, this.retrieveByExternalIdentifiersOperationCompleted, userState);
        }
        
        private void OnretrieveByExternalIdentifiersOperationCompleted(object arg) {
            if ((this.retrieveByExternalIdentifiersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.retrieveByExternalIdentifiersCompleted(this, new retrieveByExternalIdentifiersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("FindUsersByExternalSystemReply")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("result", IsNullable=false)]
        public UserDTO[] findUsersByExternalSystem(FindUsersByExternalSystemRequest FindUsersByExternalSystemRequest) {
            object[] results = this.Invoke("findUsersByExternalSystem", new object[] {
                        FindUsersByExternalSystemRequest});
            return ((UserDTO[])(results[0]));
        }
        
        public void findUsersByExternalSystemAsync(FindUsersByExternalSystemRequest FindUsersByExternalSystemRequest) {
            this.findUsersByExternalSystemAsync(FindUsersByExternalSystemRequest, null);
        }
        
        public void findUsersByExternalSystemAsync(FindUsersByExternalSystemRequest FindUsersByExternalSystemRequest, object userState) {
            if ((this.findUsersByExternalSystemOperationCompleted == null)) {
                this.findUsersByExternalSystemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindUsersByExternalSystemOperationCompleted);
            }
            this.InvokeAsync("findUsersByExternalSystem", new object[] {
                        FindUsersByExternalSystemRequest}, this.findUsersByExternalSystemOperationCompleted, userState);
        }
        
        private void OnfindUsersByExternalSystemOperationCompleted(object arg) {
            if ((this.findUsersByExternalSystemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findUsersByExternalSystemCompleted(this, new findUsersByExternalSystemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FindUsersPagedReply")]
        public FindUsersPagedReply findUsersPaged(FindUsersPagedRequest FindUsersPagedRequest) {
            object[] results = this.Invoke("findUsersPaged", new object[] {
                        FindUsersPagedRequest});
            return ((FindUsersPagedReply)(results[0]));
        }
        
        public void findUsersPagedAsync(FindUsersPagedRequest FindUsersPagedRequest) {
            this.findUsersPagedAsync(FindUsersPagedRequest, null);
        }
        
        public void findUsersPagedAsync(FindUsersPagedRequest FindUsersPagedRequest, object userState) {
            if ((this.findUsersPagedOperationCompleted == null)) {
                this.findUsersPagedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindUsersPagedOperationCompleted);
            }
            this.InvokeAsync("findUsersPaged", new object[] {
                        FindUsersPagedRequest}, this.findUsersPagedOperationCompleted, userState);
        }
        
        private void OnfindUsersPagedOperationCompleted(object arg) {
            if ((this.findUsersPagedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findUsersPagedCompleted(this, new findUsersPagedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FindUsersByExternalSystemPagedReply")]
        public FindUsersByExternalSystemPagedReply findUsersByExternalSystemPaged(FindUsersByExternalSystemPagedRequest FindUsersByExternalSystemPagedRequest) {
            object[] results = this.Invoke("findUsersByExternalSystemPaged", new object[] {
                        FindUsersByExternalSystemPagedRequest});
            return ((FindUsersByExternalSystemPagedReply)(results[0]));
        }
        
        public void findUsersByExternalSystemPagedAsync(FindUsersByExternalSystemPagedRequest FindUsersByExternalSystemPagedRequest) {
            this.findUsersByExternalSystemPagedAsync(FindUsersByExternalSystemPagedRequest, null);
        }
        
        public void findUsersByExternalSystemPagedAsync(FindUsersByExternalSystemPagedRequest FindUsersByExternalSystemPagedRequest, object userState) {
            if ((this.findUsersByExternalSystemPagedOperationCompleted == null)) {
                this.findUsersByExternalSystemPagedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindUsersByExternalSystemPagedOperationCompleted);
            }
            this.InvokeAsync("findUsersByExternalSystemPaged", new object[] {
                        FindUsersByExternalSystemPagedRequest}, this.findUsersByExternalSystemPagedOperationCompleted, userState);
        }
        
        private void OnfindUsersByExternalSystemPagedOperationCompleted(object arg) {
            if ((this.findUsersByExternalSystemPagedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findUsersByExternalSystemPagedCompleted(this, new findUsersByExternalSystemPagedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FindUsersByDisplayNamePagedReply")]
        public FindUsersByDisplayNamePagedReply findUsersByDisplayNamePaged(FindUsersByDisplayNamePagedRequest FindUsersByDisplayNamePagedRequest) {
            object[] results = this.Invoke("findUsersByDisplayNamePaged", new object[] {
                        FindUsersByDisplayNamePagedRequest});
            return ((FindUsersByDisplayNamePagedReply)(results[0]));
        }
        
        public void findUsersByDisplayNamePagedAsync(FindUsersByDisplayNamePagedRequest FindUsersByDisplayNamePagedRequest) {
            this.findUsersByDisplayNamePagedAsync(FindUsersByDisplayNamePagedRequest, null);
        }
        
        public void findUsersByDisplayNamePagedAsync(FindUsersByDisplayNamePagedRequest FindUsersByDisplayNamePagedRequest, object userState) {
            if ((this.findUsersByDisplayNamePagedOperationCompleted == null)) {
                this.findUsersByDisplayNamePagedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindUsersByDisplayNamePagedOperationCompleted);
            }
            this.InvokeAsync("findUsersByDisplayNamePaged", new object[] {
                        FindUsersByDisplayNamePagedRequest}, this.findUsersByDisplayNamePagedOperationCompleted, userState);
        }
        
        private void OnfindUsersByDisplayNamePagedOperationCompleted(object arg) {
            if ((this.findUsersByDisplayNamePagedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findUsersByDisplayNamePagedCompleted(this, new findUsersByDisplayNamePagedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FindUsersByAssignedDeviceAddressPagedReply")]
        public FindUsersByAssignedDeviceAddressPagedReply findUsersByAssignedDeviceAddressPaged(FindUsersByAssignedDeviceAddressPagedRequest FindUsersByAssignedDeviceAddressPagedRequest) {
            object[] results = this.Invoke("findUsersByAssignedDeviceAddressPaged", new object[] {
                        FindUsersByAssignedDeviceAddressPagedRequest});
            return ((FindUsersByAssignedDeviceAddressPagedReply)(results[0]));
        }
        
        public void findUsersByAssignedDeviceAddressPagedAsync(FindUsersByAssignedDeviceAddressPagedRequest FindUsersByAssignedDeviceAddressPagedRequest) {
            this.findUsersByAssignedDeviceAddressPagedAsync(FindUsersByAssignedDeviceAddressPagedRequest, null);
        }
        
        public void findUsersByAssignedDeviceAddressPagedAsync(FindUsersByAssignedDeviceAddressPagedRequest FindUsersByAssignedDeviceAddressPagedRequest, object userState) {
            if ((this.findUsersByAssignedDeviceAddressPagedOperationCompleted == null)) {
                this.findUsersByAssignedDeviceAddressPagedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindUsersByAssignedDeviceAddressPagedOperationCompleted);
            }
            this.InvokeAsync("findUsersByAssignedDeviceAddressPaged", new object[] {
                        FindUsersByAssignedDeviceAddressPagedRequest}, this.findUsersByAssignedDeviceAddressPagedOperationCompleted, userState);
        }
        
        private void OnfindUsersByAssignedDeviceAddressPagedOperationCompleted(object arg) {
            if ((this.findUsersByAssignedDeviceAddressPagedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findUsersByAssignedDeviceAddressPagedCompleted(this, new findUsersByAssignedDeviceAddressPagedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/userservice/generated/interf", ResponseNamespace="http://symphonia.siemens.com/userservice/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("FindUsersByOneNumberServiceDeviceAddressPagedReply")]
        public FindUsersByOneNumberServiceDeviceAddressPagedReply findUsersByOneNumberServiceDeviceAddressPaged(FindUsersByOneNumberServiceDeviceAddressPagedRequest FindUsersByOneNumberServiceDeviceAddressPagedRequest) {
            object[] results = this.Invoke("findUsersByOneNumberServiceDeviceAddressPaged", new object[] {
                        FindUsersByOneNumberServiceDeviceAddressPagedRequest});
            return ((FindUsersByOneNumberServiceDeviceAddressPagedReply)(results[0]));
        }
        
        public void findUsersByOneNumberServiceDeviceAddressPagedAsync(FindUsersByOneNumberServiceDeviceAddressPagedRequest FindUsersByOneNumberServiceDeviceAddressPagedRequest) {
            this.findUsersByOneNumberServiceDeviceAddressPagedAsync(FindUsersByOneNumberServiceDeviceAddressPagedRequest, null);
        }
        
        public void findUsersByOneNumberServiceDeviceAddressPagedAsync(FindUsersByOneNumberServiceDeviceAddressPagedRequest FindUsersByOneNumberServiceDeviceAddressPagedRequest, object userState) {
            if ((this.findUsersByOneNumberServiceDeviceAddressPagedOperationCompleted == null)) {
                this.findUsersByOneNumberServiceDeviceAddressPagedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindUsersByOneNumberServiceDeviceAddressPagedOperationCompleted);
            }
            this.InvokeAsync("findUsersByOneNumberServiceDeviceAddressPaged", new object[] {
                        FindUsersByOneNumberServiceDeviceAddressPagedRequest}, this.findUsersByOneNumberServiceDeviceAddressPagedOperationCompleted, userState);
        }
        
        private void OnfindUsersByOneNumberServiceDeviceAddressPagedOperationCompleted(object arg) {
            if ((this.findUsersByOneNumberServiceDeviceAddressPagedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findUsersByOneNumberServiceDeviceAddressPagedCompleted(this, new findUsersByOneNumberServiceDeviceAddressPagedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
