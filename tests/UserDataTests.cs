/*
 * Checks that Reset on a valid user record keeps only the email and leaves the record invalid.
 */
using Common.Licensing.DataModels;
using Xunit;

namespace Common.Licensing.Tests
{
    public class UserDataTests
    {
        [Fact]
        public void ResetKeepsOnlyTheEmailAndInvalidatesTheLicence()
        {
            var userData = new UserData
            {
                AppName = "full", Email = "user@example.com", Code = "ABCD-1234-EFGH-5678-IJKL", Hash = "hash",
                HardwareId = "id", IsExtended = true
            };
            // The record starts valid, so the later false result shows that Reset caused the
            // change.
            Assert.True(userData.IsValid());

            userData.Reset();

            Assert.Equal("user@example.com", userData.Email);
            Assert.Null(userData.Code);
            Assert.False(userData.IsExtended);
            Assert.False(userData.IsValid());
        }
    }
}
