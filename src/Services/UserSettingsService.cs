using System.IO;
using Newtonsoft.Json;
using TracingApp.Models;

namespace TracingApp.Services
{
    /// <summary>
    /// Reads the stored user settings from a JSON file over a new UserSettings, so the constructor's
    /// defaults stay for every option the file leaves out.
    /// </summary>
    public class UserSettingsService
    {
        private readonly string _settingsFilePath;

        public UserSettingsService(string settingsFilePath)
        {
            _settingsFilePath = settingsFilePath;
        }

        /// <summary>
        /// Returns null when no settings file is stored.
        /// </summary>
        public UserSettings GetCurrentUserSettings()
        {
            if (!File.Exists(_settingsFilePath))
                return null;

            var settings = new UserSettings();
            JsonConvert.PopulateObject(File.ReadAllText(_settingsFilePath), settings);
            return settings;
        }
    }
}
