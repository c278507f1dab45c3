using System.Collections.Generic;
using TracingApp.Contracts.Strategies;

namespace TracingApp.Models
{
    /// <summary>
    /// Holds every user-editable option; the constructor fills defaults so a new instance is usable
    /// before any stored values are applied.
    /// </summary>
    public class UserSettings
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string ApiUrl { get; set; }
        public string ClientId { get; set; }
        public string WindowsUser { get; set; }
        /// <summary>
        /// Add web sites that need to be tracked
        /// by title by the application, use semicolon(&quot;;&quot;)
        /// as a delimiter.
        /// </summary>
        public string MelmerixDesktopWebDomains { get; set; }
        /// <summary>
        /// Https domains that need to be tracked
        /// by application using url related to
        /// startegy
        /// </summary>
        public string MelmerixDesktopWebUrlBasedDomains { get; set; }
        /// <summary>
        /// Add custom strategies to track
        /// different processes (please note, be 
        /// careful with this settings, because it might broke
        /// default application behaviour):
        /// <example>
        /// notepad;.* - Notepad$;Notepad by title
        /// </example>
        /// </summary>
        public string MelmerixDesktopCustomStrategies { get; set; }

        /// <summary>
        /// Separate from the raw MelmerixDesktopCustomStrategies string; this class never fills the
        /// dictionary, so it stays null until something assigns it.
        /// </summary>
        public Dictionary<string, IHelperTextResolverStrategy> CustomStrategies { get; set; }
        public bool MelmerixDesktopIsCustomStrategiesEnabled { get; set; }
        public bool MelmerixDesktopWebEnabled { get; set; }
        public bool MelmerixDesktopPdfEnabled { get; set; }
        public bool MelmerixDesktopPdfEdgeEnabled { get; set; }
        public bool MelmerixDesktopMsTeamsEnabled { get; set; }
        public bool MelmerixDesktopOneNoteEnabled { get; set; }
        public bool MelmerixDesktopIsUrlBasedWebEnabled { get; set; }
        public bool MelmerixDesktopSessionTimeoutEnabled { get; set; }

        /// <summary>
        /// Not initialised here, so both lists are null on a fresh instance.
        /// </summary>
        public List<WebTraceConfigModel> WebTitleBasedTraceConfigModels { get; set; }
        public List<WebTraceConfigModel> WebUrlBasedTraceConfigModels { get; set; }

        /// <summary>
        /// Only set here, to 60, with MelmerixDesktopSessionTimeoutEnabled false; the unit is not
        /// fixed by this class.
        /// </summary>
        public decimal MelmerixDesktopSessionTimeoutValue { get; set; }

        public bool MelmerixDesktopIsAutorun { get; set; }

        public bool MelmerixDesktopIsExtendedLogEnabled { get; set; }

        public UserSettings()
        {
            ApiUrl = "https://api2.tracker.example";
            MelmerixDesktopPdfEnabled = true;
            MelmerixDesktopPdfEdgeEnabled = false;
            MelmerixDesktopWebEnabled = true;
            // Semicolon-separated entries, as the MelmerixDesktopWebDomains summary describes.
            MelmerixDesktopWebDomains = "tracker.example;TRACKER";
            MelmerixDesktopWebUrlBasedDomains = "google.com;google";
            // Semicolon-separated fields, matching the example in the property's summary; custom
            // strategies stay off by default.
            MelmerixDesktopCustomStrategies =
                "notepad;.* - Notepad$;Notepad by title";
            MelmerixDesktopIsCustomStrategiesEnabled = false;
            MelmerixDesktopMsTeamsEnabled = false;
            MelmerixDesktopIsUrlBasedWebEnabled = false;
            MelmerixDesktopOneNoteEnabled = false;
            MelmerixDesktopSessionTimeoutEnabled = false;
            MelmerixDesktopSessionTimeoutValue = 60;
            MelmerixDesktopIsExtendedLogEnabled = false;
        }
    }
}
