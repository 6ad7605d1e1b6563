/*
 * Exposes license queries over a request/reply channel, most of them in three overloads: a
 * blocking one without arguments, a blocking one with request parameters, and a callback one. Each
 * public method calls a private ...Async builder that fills a request object and passes it to
 * sendLicenseRequest. sendLicenseRequest uses the handler-based send only when a listener is
 * given. Blocking forms call awaitReply on the returned handle, cast the reply to the expected
 * type and map its payload to API types. Limited-mode status and web-client address exist only in
 * callback form, without request parameters.
 */
using PridaLor;
using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
using Siemens.OptiClient.RemoteControlObjects;
using PridaLor.Logger;
using LicenseType = Siemens.NorsaRio.Sdk.Osc.Delegates.License.LicenseType;
using LicenseProfile = Siemens.NorsaRio.Sdk.Osc.Delegates.License.LicenseProfile;
using UserPermission = Siemens.NorsaRio.Sdk.Osc.Delegates.License.UserPermission;

namespace Siemens.NorsaRio.Sdk.Osc.License.Ofc
{
    
    
    public class LicenseDelegateImpl : AbstractDelegate, Siemens.NorsaRio.Sdk.Osc.Common.EventHandler, LicenseDelegate
    {
       
        private static LogDispatcher log = LogDispatcher.Instance;

        private LicenseEventListener listener;



        /// <summary>
        /// Same as the two-argument overload with null request parameters.
        /// </summary>
        public LicenseType getLicense(String productName)
        {
            return this.getLicense(productName, null);
        }

       
        public LicenseType getLicense(String productName, RequestParams reqParams)
        {
            // A null listener makes sendLicenseRequest use the plain send, so the reply is awaited
            // here. If the reply is not a GetLicenseReply, the cast throws InvalidCastException.
            return LicenseTypeMapper.mapToAPIObject(((GetLicenseReply)this.getLicenseAsync(productName, null, reqParams).awaitReply()).licenseType);
        }

      
        public void getLicense(String productName, LicenseCallbackListener listener, RequestParams reqParams)
        {
            // The returned handle is dropped, so the outcome arrives only through the listener's
            // onGetLicense.
            this.getLicenseAsync(productName, listener, reqParams);
        }

        
        private RequestHandle getLicenseAsync(String productName, LicenseCallbackListener listener, RequestParams reqParams)
        {
            // Null and empty names both raise ArgumentNullException, differing only in message
            // text, and are rejected before any request is built or sent.
            if (string.IsNullOrEmpty(productName))
            {
                if (productName == null)
                {
                    throw new ArgumentNullException("Product Name must not be null.");
                }
                else
                {
                    throw new ArgumentNullException("Product Name must not be empty.");
                }
            }

            GetLicenseRequest req = new GetLicenseRequest();
            req.productName = productName;

            return this.sendLicenseRequest(req, listener, reqParams);
        }

        
        public LicenseProfile getLicenseProfile()
        {
            return this.getLicenseProfile(null);
        }

       
        public LicenseProfile getLicenseProfile(RequestParams reqParams)
        {
            return LicenseProfileMapper.mapToAPIObject(((GetLicenseProfileReply)this.getLicenseProfileAsync(null, reqParams).awaitReply()).licenseProfile);
        }

      
        public void getLicenseProfile(LicenseCallbackListener listener, RequestParams reqParams)
        {
            this.getLicenseProfileAsync(listener, reqParams);
        }

        private RequestHandle getLicenseProfileAsync(LicenseCallbackListener listener, RequestParams reqParams)
        {
            GetLicenseProfileRequest req = new GetLicenseProfileRequest();

            return this.sendLicenseRequest(req, listener, reqParams);
        }

        public UserPermission[] getLicenseProfile2()
        {
            return this.getLicenseProfile2(null);
        }
        
        public UserPermission[] getLicenseProfile2(RequestParams reqParams)
        {
            return UserPermissionMapper.mapToAPIObject(((GetLicenseProfile2Reply)this.getLicenseProfile2Async(null, reqParams).awaitReply()).userPermissions);
        }
        
        public void getLicenseProfile2(LicenseCallbackListener listener, RequestParams reqParams)
        {
            this.getLicenseProfile2Async(listener, reqParams);
        }

        private RequestHandle getLicenseProfile2Async(LicenseCallbackListener listener, RequestParams reqParams)
        {
            GetLicenseProfile2Request req = new GetLicenseProfile2Request();
            // The request always carries this fixed application name, and callers cannot choose
            // it.
            req.applicationName = "PridaLorEnterprise3";

            return this.sendLicenseRequest(req, listener, reqParams);
        }

        
        public HLMConfiguration getHLMConfiguration()
        {
            return this.getHLMConfiguration(null);
        }
        
        public HLMConfiguration getHLMConfiguration(RequestParams reqParams)
        {
            // The reply's fields, including password, are copied in constructor order, matching
            // what LicenseCallbackHandler builds for the callback path.
            GetHlmConfigurationReply reply = (GetHlmConfigurationReply)this.getHLMConfigurationAsync(null, reqParams).awaitReply();

            return new HLMConfiguration(
                        reply.claAddress,
                        reply.claPort,
                        reply.password,
                        reply.timeout,
                        reply.attempts);
        }
            
        public void getHLMConfiguration(LicenseCallbackListener listener, RequestParams reqParams)
        {
            this.getHLMConfigurationAsync(listener, reqParams);
        }
        
        private RequestHandle getHLMConfigurationAsync(LicenseCallbackListener listener, RequestParams reqParams)
        {
            GetHlmConfigurationRequest req = new GetHlmConfigurationRequest();

            return this.sendLicenseRequest(req, listener, reqParams);
        }
        
     
        public void handleEvent(Event evt)
        {
            // No event type is handled here: every event is logged as unknown, and only while the
            // listener field is non-null.
            if (listener != null)
            {
                log.warning("Received unknown Event: " + evt);
            }
        }


        protected override Type getEventGroupType()
        {
            // Tells the base class which event group type belongs to this delegate.
            return typeof(LicenseEvent);
        }

      
        private RequestHandle sendLicenseRequest(Request req, LicenseCallbackListener listener, RequestParams reqParams)
        {
            // A null listener selects the handler-less send used by the blocking overloads.
            // Otherwise a new one-shot LicenseCallbackHandler wraps the listener for this request.
            if (listener != null)
            {
                return this.sendRequest(req, new LicenseCallbackHandler(listener), reqParams);
            }
            else
            {
                return this.sendRequest(req, reqParams);
            }
        }

        public void getLimitedModeStatus(LicenseCallbackListener listener)
        {
            this.getLimitedModeStatusAsync(listener);
        }

        private RequestHandle getLimitedModeStatusAsync(LicenseCallbackListener listener)
        {
            GetLimitedModeServiceStatusRequest req = new GetLimitedModeServiceStatusRequest();

            // No request parameters can be given for this query, so null is always passed.
            return this.sendLicenseRequest(req, listener, null);
        }

        public void getWebClientAddress(LicenseCallbackListener listener)
        {
            this.getWebClientAddressAsync(listener);
        }

        private RequestHandle getWebClientAddressAsync(LicenseCallbackListener listener)
        {
            GetWebClientAddressRequest req = new GetWebClientAddressRequest();

            // As with limited-mode status, null request parameters are always sent, and the result
            // reaches the caller only through onGetWebClientAddress.
            return this.sendLicenseRequest(req, listener, null);
        }

    }
}
