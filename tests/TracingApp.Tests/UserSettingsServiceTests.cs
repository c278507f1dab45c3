/*
 * Checks that a stored settings file overrides only the values it names, and that a missing file
 * gives null settings.
 */
using Xunit;

namespace TracingApp.Tests
{
    public class UserSettingsServiceTests
    {
        [Fact]
        public void StoredFile_IsReadOverTheDefaults()
        {
            using var standIn = new StandIn();
            var settings = standIn.Settings(new { Login = "anna", MelmerixDesktopPdfEnabled = false })
                .GetCurrentUserSettings();

            Assert.Equal("anna", settings.Login);
            Assert.False(settings.MelmerixDesktopPdfEnabled);
            // These three values are not in the file, so they come from the UserSettings
            // constructor.
            Assert.Equal("https://api2.tracker.example", settings.ApiUrl);
            Assert.True(settings.MelmerixDesktopWebEnabled);
            Assert.Equal(60, settings.MelmerixDesktopSessionTimeoutValue);
        }

        [Fact]
        public void NoStoredFile_GivesNull()
        {
            using var standIn = new StandIn();
            Assert.Null(standIn.Settings(null).GetCurrentUserSettings());
        }
    }
}
