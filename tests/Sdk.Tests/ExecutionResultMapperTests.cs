/*
 * Checks that remote type names which the mapper cannot load as a specific SDK exception come back
 * as the base SDKException, with the name in the message and an inner exception attached.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Xunit;

namespace Sdk.Tests
{
    public class ExecutionResultMapperTests
    {
        [Theory]
        [InlineData("SDKNotAuthorizedException")]
        [InlineData("Siemens.NorsaRio.Sdk.Osc.Common.Exception.ExecutionResult")]
        public void RemoteTypeThatIsNoLoadableSdkExceptionBecomesAGenericSdkException(string remoteType)
        {
            SDKException result = ExecutionResultMapper.getInstance().createExceptionFromReply(remoteType, "refused");

            Assert.Equal(typeof(SDKException), result.GetType());
            Assert.Contains(remoteType, result.Message);
            Assert.NotNull(result.InnerException);
        }
    }
}
