/*
 * Routes a single asynchronous license reply to the matching method of a LicenseCallbackListener.
 * The reply is tested against each known reply type in turn. The first match has its payload
 * converted to API objects, through the mapper classes or direct constructors, and passed to the
 * listener together with the execution result. A reply that matches no known type is only logged.
 * The stored listener reference is then cleared, so an instance serves one reply.
 */
using PridaLor;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
using Siemens.OptiClient.RemoteControlObjects;
using PridaLor.Logger;
using HLMConfiguration = Siemens.NorsaRio.Sdk.Osc.Delegates.License.HLMConfiguration;

namespace Siemens.NorsaRio.Sdk.Osc.License.Ofc
{
    
    /// <summary>
    /// LicenseDelegateImpl.sendLicenseRequest creates one instance for each request sent with a
    /// listener and hands it to the base class as that request's reply target.
    /// </summary>
    internal sealed class LicenseCallbackHandler : AbstractCallbackHandler
    {
       
        private static LogDispatcher log = LogDispatcher.Instance;

       
        internal LicenseCallbackHandler(LicenseCallbackListener listener)
            : base(listener)
        {
        }

      
        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            LicenseCallbackListener licenseListener = (LicenseCallbackListener) listener;
            
            // Each branch uses as, which yields null on a type mismatch, so control falls through
            // to the next reply type instead of throwing.
            GetLicenseReply getLicenseReply = reply as GetLicenseReply;
            if (getLicenseReply != null)
            {
                licenseListener.onGetLicense(result, LicenseTypeMapper.mapToAPIObject(getLicenseReply.licenseType), context);
            }
            else
            {
                GetLicenseProfileReply getLicenseProfileReply =  reply as GetLicenseProfileReply;
                if (getLicenseProfileReply != null) 
                {
                    licenseListener.onGetLicenseProfile(result, LicenseProfileMapper.mapToAPIObject(getLicenseProfileReply.licenseProfile), context);
                }
                else
                {
                    GetHlmConfigurationReply getHlmConfigurationReply = reply as GetHlmConfigurationReply;
                    if (getHlmConfigurationReply != null)
                    {
                        // Fields are copied one to one in constructor order. The blocking
                        // getHLMConfiguration builds the same object the same way, so the two must
                        // change together.
                        HLMConfiguration HLMConfiguration = new HLMConfiguration(
                                getHlmConfigurationReply.claAddress,
                                getHlmConfigurationReply.claPort,
                                getHlmConfigurationReply.password,
                                getHlmConfigurationReply.timeout,
                                getHlmConfigurationReply.attempts);
                        licenseListener.onGetHLMConfiguration(result, HLMConfiguration, context);
                    }
                    else
                    {
                        GetLicenseProfile2Reply getLicenseProfile2Reply = reply as GetLicenseProfile2Reply;
                        if (getLicenseProfile2Reply != null)
                        {
                            licenseListener.onGetLicenseProfile2(result, UserPermissionMapper.mapToAPIObject(getLicenseProfile2Reply.userPermissions), context);
                        }
                        else
                        {
                            GetLimitedModeServiceStatusReply getLimitedModeServiceStatusReply = reply as GetLimitedModeServiceStatusReply;
                            if (getLimitedModeServiceStatusReply != null)
                            {
                                // Unlike the branches above, the limited-mode and web-client
                                // callbacks receive no context argument.
                                licenseListener.onGetLimitedMode(result, getLimitedModeServiceStatusReply.connected);
                            }
                            else
                            {
                                GetWebClientAddressReply getWebClientAddressReply = reply as GetWebClientAddressReply;
                                if (getWebClientAddressReply != null)
                                {
                                    WebClientAddressInfo WebClientAddressInfo = new WebClientAddressInfo(getWebClientAddressReply.url, getWebClientAddressReply.authId);
                                    licenseListener.onGetWebClientAddress(result, WebClientAddressInfo);
                                }
                                else
                                {
                                    // An unrecognized reply reaches no listener method, so the
                                    // caller gets no callback for that request.
                                    log.error("Received an unknown reply object.");
                                }
                            }
                        }
                    }
                }
            }

            // This runs on every path, including the unknown-reply one, releasing the listener
            // after at most one callback.
            listener = null;
        }
    }
}
