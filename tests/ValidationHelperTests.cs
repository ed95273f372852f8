/*
 * Pins the accepted formats: activation codes of five hyphen-separated groups of four letters or
 * digits in either case, and emails with one @ and a dotted domain.
 */
using Common.Licensing.Helpers;
using Xunit;

namespace Common.Licensing.Tests
{
    public class ValidationHelperTests
    {
        [Fact]
        public void ActivationCodes()
        {
            Assert.True(ValidationHelper.IsValidActivationCode("ABCD-1234-efgh-5678-IJKL"));
            Assert.False(ValidationHelper.IsValidActivationCode(null));
            // The last group has three characters. The next case has a symbol, and the one after
            // drops the hyphens while keeping 24 characters.
            Assert.False(ValidationHelper.IsValidActivationCode("ABCD-1234-EFGH-5678-IJK"));
            Assert.False(ValidationHelper.IsValidActivationCode("ABCD-1234-EFGH-5678-IJK!"));
            Assert.False(ValidationHelper.IsValidActivationCode("ABCD1234EFGH5678IJKLMNOP"));
        }

        [Fact]
        public void Emails()
        {
            Assert.True(ValidationHelper.IsValidEmail("first.last+tag@mail.example.com"));
            Assert.False(ValidationHelper.IsValidEmail(string.Empty));
            Assert.False(ValidationHelper.IsValidEmail("user@"));
            // A domain without a dot is rejected, as is an address with a second @.
            Assert.False(ValidationHelper.IsValidEmail("user@example"));
            Assert.False(ValidationHelper.IsValidEmail("two@at@example.com"));
        }
    }
}
