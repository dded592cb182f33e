/*
 * Starts the licence check outside Android, where creating its Java class fails, and expects it
 * logged, completed, not succeeded, with message "null".
 */
using Xunit;

namespace Game.Tests
{
    public class LicenceTests : EngineTest
    {
        [Fact]
        public void LicenceCheckFailsOffAndroid()
        {
            var check = new AuLicenseCheck();
            var log = WidgetTests.Logged(check.Start);
            Assert.Contains("AndroidJavaClass failed!", log);
            Assert.True(check.IsCompleted());
            Assert.False(check.IsSucceeded());
            Assert.Equal("null", check.GetUserMessage());
        }
    }
}
