/*
 * Forwards a message to log4net at the level of the same name. It reads the settings file again on
 * every call, so switching the extended log in the file takes effect without a restart. With no
 * settings file the message is dropped.
 */
using System.Text;
using log4net;
using TracingApp.Contracts.Services;
using TracingApp.Enums;
using TracingApp.Logging;

namespace TracingApp.Services
{
    /// <summary>
    /// Writes only while the stored settings turn the extended log on.
    /// </summary>
    public class ExtendedLoggingService : IExtendedLoggingService
    {
        private static readonly ILog Logger = LoggerFactory.GetLogger<ExtendedLoggingService>();
        private readonly UserSettingsService _userSettingsService;

        public ExtendedLoggingService(UserSettingsService userSettingsService)
        {
            _userSettingsService = userSettingsService;
        }

        public void Log(StringBuilder message, LogLevel level, ILog targetLogger = null)
        {
            var settings = _userSettingsService.GetCurrentUserSettings();
            if (settings == null || !settings.MelmerixDesktopIsExtendedLogEnabled)
                return;

            // A caller may pass its own logger so the line appears under that logger's name;
            // otherwise this class's logger is used.
            var logger = targetLogger ?? Logger;
            // A LogLevel value outside these four cases writes nothing.
            switch (level)
            {
                case LogLevel.Info:
                    logger.Info(message.ToString());
                    break;
                case LogLevel.Warning:
                    logger.Warn(message.ToString());
                    break;
                case LogLevel.Error:
                    logger.Error(message.ToString());
                    break;
                case LogLevel.Debug:
                    logger.Debug(message.ToString());
                    break;
            }
        }
    }
}
