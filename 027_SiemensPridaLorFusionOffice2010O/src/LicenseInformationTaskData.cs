using Siemens.NorsaRio.Sdk.Osc.Delegates.License;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    /// <summary>
    /// Holds the result handed to the listener on success; License is set first and Profile only
    /// after the second server answer.
    /// </summary>
    internal class LicenseInformationTaskData
    {
        /// <summary>
        /// The license information from the server.
        /// </summary>
        public LicenseType License
        {
            get;
            set;
        }

        /// <summary>
        /// The license profile information from the server.
        /// </summary>
        public LicenseProfile Profile
        {
            get;
            set;
        }
    }
}
