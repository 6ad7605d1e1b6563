/*
 * Holds the results that the license task collects, one property per step of its callback chain,
 * and is passed on as the success payload once the final step stores the web client address.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    internal class LicenseInformationTaskData
    {
        public LicenseInformationTaskData()
        {
        }

        public LicenseType License { get; set; }

       
        public LicenseProfile Profile { get; set; }
        

        public bool LimitedModeActive { get; set; }

        public WebClientAddressInfo WCAddressInfo { get; set; }
    }
}
