/*
 * Implements LicenseCallbackListener with empty virtual methods, so a listener can derive from it
 * and override only the callbacks it needs; any callback left alone ignores its result. Because
 * the class is concrete, an instance can also be passed where a listener is required but no answer
 * is wanted.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.License
{
    public class LicenseCallbackAdapter : LicenseCallbackListener
    {
        public virtual void onGetLicense(ExecutionResult result, LicenseType licenseType, Object context)
        {
        }

        public virtual void onGetLicenseProfile(ExecutionResult result, LicenseProfile licenseProfile, Object context)
        {
        }

        public virtual void onGetLicenseProfile2(ExecutionResult result, UserPermission[] userPermissions, Object context)
        {
        }

        public virtual void onGetHLMConfiguration(ExecutionResult result, HLMConfiguration hlmConfiguration, Object context)
        {
        }

        public virtual void onGetLimitedMode(ExecutionResult result, bool limitedModeStatus)
        {
        }

        public virtual void onGetWebClientAddress(ExecutionResult result, WebClientAddressInfo wcInfo)
        {
        }

        /// <summary>
        /// Without an override, exceptions passed here are dropped.
        /// </summary>
        public virtual void onFault(Exception exception, Object context)
        {
        }
    }
}
