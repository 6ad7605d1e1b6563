using System;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.License
{
    /// <summary>
    /// Licensing queries to the client. Most operations have three overloads: one returning the
    /// value directly, one also taking RequestParams, and a void one whose result reaches the
    /// matching LicenseCallbackListener method.
    /// </summary>
    public interface LicenseDelegate
    {
        /// <summary>
        /// Returns the license the client holds for the given product.
        /// </summary>
        LicenseType getLicense(String productName);

        LicenseType getLicense(String productName, RequestParams reqParams);

        void getLicense(String productName, LicenseCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Returns the features the user's license profile allows.
        /// </summary>
        LicenseProfile getLicenseProfile();

        LicenseProfile getLicenseProfile(RequestParams reqParams);

        void getLicenseProfile(LicenseCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Returns one permission for every Feature other than NONE.
        /// </summary>
        UserPermission[] getLicenseProfile2();

        UserPermission[] getLicenseProfile2(RequestParams reqParams);

        void getLicenseProfile2(LicenseCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Returns the settings of the license agent (CLA) the client uses.
        /// </summary>
        HLMConfiguration getHLMConfiguration();

        HLMConfiguration getHLMConfiguration(RequestParams reqParams);

        void getHLMConfiguration(LicenseCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// The result reaches only LicenseCallbackListener.onGetLimitedMode.
        /// </summary>
        void getLimitedModeStatus(LicenseCallbackListener listener);

        /// <summary>
        /// The result reaches only LicenseCallbackListener.onGetWebClientAddress.
        /// </summary>
        void getWebClientAddress(LicenseCallbackListener listener);
    }
}
