using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.License
{
    /// <summary>
    /// Each callback answers the listener overload of the LicenseDelegate method with the same
    /// name. The limited-mode and web-client callbacks carry no context.
    /// </summary>
    public interface LicenseCallbackListener : CommonCallbackListener
    {
        void onGetLicense(ExecutionResult result, LicenseType licenseType, Object context);

        void onGetLicenseProfile(ExecutionResult result, LicenseProfile licenseProfile, Object context);

        void onGetLicenseProfile2(ExecutionResult result, UserPermission[] userPermissions, Object context);

        void onGetHLMConfiguration(ExecutionResult result, HLMConfiguration hlmConfiguration, Object context);

        void onGetLimitedMode(ExecutionResult result, bool limitedModeStatus);

        void onGetWebClientAddress(ExecutionResult result, WebClientAddressInfo wcInfo);
    }
}
