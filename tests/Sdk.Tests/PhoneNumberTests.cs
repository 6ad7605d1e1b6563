/*
 * Checks that a work number's dialable form drops spaces, brackets and hyphens but keeps the
 * leading plus.
 */
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Xunit;

namespace Sdk.Tests
{
    public class PhoneNumberTests
    {
        [Fact]
        public void DialableNumberKeepsOnlyTheDialableCharacters()
        {
            PhoneNumber number = new PhoneNumber(PhoneNumber.Types.Work, "+49 (89) 7007-123");

            Assert.Equal("+49897007123", number.DialableNumber);
        }
    }
}
