/*
 * Checks the credential, Windows user and version checks of SendHoursService against the
 * TrackerApiServer, whose data file supplies the known users and the current version.
 */
using Xunit;

namespace TracingApp.Tests
{
    public class WebApiChecksTests
    {
        [Fact]
        public void AreCredentialsValid_AcceptsOnlyAKnownLoginAndPassword()
        {
            using var standIn = new StandIn();
            var service = standIn.Service(null);

            Assert.True(service.AreCredentialsValid(standIn.ApiUrl, "anna", "anna-pass"));
            // The base URL is given here with a trailing slash, so this case also covers that form
            // of the URL.
            Assert.False(service.AreCredentialsValid(standIn.ApiUrl + "/", "anna", "wrong"));
            Assert.False(service.AreCredentialsValid(standIn.ApiUrl, "anna", " "));
        }

        [Fact]
        public void IsUserHashValid_AcceptsOnlyAKnownWindowsUser()
        {
            using var standIn = new StandIn();
            var service = standIn.Service(null);

            Assert.True(service.IsUserHashValid(standIn.ApiUrl, @"OFFICE\bram"));
            Assert.False(service.IsUserHashValid(standIn.ApiUrl, @"OFFICE\nobody"));
        }

        [Fact]
        public void CheckCurrentVersion_ComparesTheServersVersionWithTheAssemblys()
        {
            using var standIn = new StandIn();
            Assert.Equal("You have the latest version.",
                standIn.Service(new { standIn.ApiUrl, Login = "anna", Password = "anna-pass" }).CheckCurrentVersion());
            // An unknown Windows user gets a 401, and the test expects that to give the
            // unable-to-check message rather than a version comparison.
            Assert.Equal("Unable to check. Please contact MELMERIX.",
                standIn.Service(new { standIn.ApiUrl, WindowsUser = @"OFFICE\nobody" }).CheckCurrentVersion());

            // A second server whose data file gives a newer current version; the test expects an
            // update prompt naming both versions.
            using var newer = new StandIn("2.0.0.0");
            Assert.Equal("Your version is: 1.0.0.0. Current version is: 2.0.0.0. Please update to latest version.",
                newer.Service(new { newer.ApiUrl, WindowsUser = @"OFFICE\anna" }).CheckCurrentVersion());
        }
    }
}
