namespace Siemens.Symphonia.Services.LicenseGrantingWebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="LicenseGranting2_Binding", Namespace="http://symphonia.siemens.com/licensegranting/generated/interf")]
    public class LicenseGranting2_Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SoapHeaderAuthentication soapHeaderAuthenticationValueField;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public LicenseGranting2_Service() {
            this.Url = global::Siemens.Symphonia.Services.Properties.Settings.Default.Siemens_Symphonia_Services_Service_LicenseGrantingWebService_LicenseGranting2_Service;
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
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", ResponseNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ExtendLicenseSessionReply")]
        public ExtendLicenseSessionReply extendSession(ExtendLicenseSessionRequest ExtendLicenseSessionRequest) {
            object[] results = this.Invoke("extendSession", new object[] {
                        ExtendLicenseSessionRequest});
            return ((ExtendLicenseSessionReply)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", ResponseNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetLicensesBoundToUserReply")]
        public GetLicensesBoundToUserReply getLicensesBoundToUser(GetLicensesBoundToUserRequest GetLicensesBoundToUserRequest) {
            object[] results = this.Invoke("getLicensesBoundToUser", new object[] {
                        GetLicensesBoundToUserRequest});
            return ((GetLicensesBoundToUserReply)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", ResponseNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RequestLicenseFeatureReply")]
        public RequestLicenseFeatureReply releaseFloatingLicense(ReleaseFloatingLicenseRequest ReleaseFloatingLicenseRequest) {
            object[] results = this.Invoke("releaseFloatingLicense", new object[] {
                        ReleaseFloatingLicenseRequest});
            return ((RequestLicenseFeatureReply)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", ResponseNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RequestLicenseFeatureReply")]
        public RequestLicenseFeatureReply requestFloatingLicense(RequestFloatingLicenseRequest RequestFloatingLicenseRequest) {
            object[] results = this.Invoke("requestFloatingLicense", new object[] {
                        RequestFloatingLicenseRequest});
            return ((RequestLicenseFeatureReply)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", ResponseNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RequestLicenseFeatureReply")]
        public RequestLicenseFeatureReply requestMappedLicense(RequestMappedLicenseRequest RequestMappedLicenseRequest) {
            object[] results = this.Invoke("requestMappedLicense", new object[] {
                        RequestMappedLicenseRequest});
            return ((RequestLicenseFeatureReply)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", ResponseNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RequestLicenseFeatureReply")]
        public RequestLicenseFeatureReply requestSystemLicense(RequestSystemLicenseRequest RequestSystemLicenseRequest) {
            object[] results = this.Invoke("requestSystemLicense", new object[] {
                        RequestSystemLicenseRequest});
            return ((RequestLicenseFeatureReply)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", ResponseNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RequestLicenseFeatureReply")]
        public RequestLicenseFeatureReply requestUserBoundLicense(RequestUserBoundLicenseRequest RequestUserBoundLicenseRequest) {
            object[] results = this.Invoke("requestUserBoundLicense", new object[] {
                        RequestUserBoundLicenseRequest});
            return ((RequestLicenseFeatureReply)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", ResponseNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StartLicenseSessionReply")]
        public StartLicenseSessionReply startSession(StartLicenseSessionRequest StartLicenseSessionRequest) {
            object[] results = this.Invoke("startSession", new object[] {
                        StartLicenseSessionRequest});
            return ((StartLicenseSessionReply)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeaderAuthenticationValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", ResponseNamespace="http://symphonia.siemens.com/licensegranting/generated/interf", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StopLicenseSessionReply")]
        public StopLicenseSessionReply stopSession(StopLicenseSessionRequest StopLicenseSessionRequest) {
            object[] results = this.Invoke("stopSession", new object[] {
                        StopLicenseSessionRequest});
            return ((StopLicenseSessionReply)(results[0]));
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
