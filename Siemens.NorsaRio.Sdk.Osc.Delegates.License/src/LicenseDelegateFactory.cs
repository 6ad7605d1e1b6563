using Siemens.NorsaRio.Sdk.Osc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.License
{
    public class LicenseDelegateFactory
    {
        /// <summary>
        /// Throws InvalidCastException if the returned object is not a LicenseDelegate.
        /// </summary>
        public static LicenseDelegate getInstance()
        {
            return (LicenseDelegate)AbstractDelegateFactory.getInstance(typeof(LicenseDelegate));
        }

        private LicenseDelegateFactory()
        {
        }
    }
}
