using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Xunit;

namespace DelegatesFirst.Tests
{
    [Collection("DesktopClient")]
    public class LicenseTests
    {
        public LicenseTests(DesktopClient client)
        {
        }

        /// <summary>
        /// The stand-in grants no licence: the request is refused and the SDK throws the refusal.
        /// </summary>
        [Fact]
        public void LicenceRequestIsRefused()
        {
            LicenseDelegate license = LicenseDelegateFactory.getInstance();

            Assert.Throws<SDKNotAuthorizedException>(() => license.getLicense("HiPathPridalor"));
        }
    }
}
