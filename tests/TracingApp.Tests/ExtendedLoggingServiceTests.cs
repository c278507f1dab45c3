/*
 * Checks that ExtendedLoggingService writes at the matching log4net level only when the settings
 * file turns the extended log on, and that LoggerFactory sets up a console appender.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Config;
using TracingApp.Enums;
using TracingApp.Logging;
using TracingApp.Services;
using Xunit;

namespace TracingApp.Tests
{
    public class ExtendedLoggingServiceTests
    {
        private static string[] Log(bool extendedLogEnabled, LogLevel level)
        {
            using var standIn = new StandIn();
            // A new repository under a random name for each call keeps the events of each call
            // apart from the other calls and from the main log configuration.
            var repository = LogManager.CreateRepository(Guid.NewGuid().ToString());
            var appender = new MemoryAppender();
            BasicConfigurator.Configure(repository, appender);
            new ExtendedLoggingService(standIn.Settings(new { MelmerixDesktopIsExtendedLogEnabled = extendedLogEnabled }))
                .Log(new StringBuilder("hello"), level, LogManager.GetLogger(repository.Name, "target"));
            // Each event is rendered as level and message, for example "WARN hello", so the
            // assertions check level and text together.
            return appender.GetEvents().Select(e => $"{e.Level} {e.RenderedMessage}").ToArray();
        }

        [Fact]
        public void ExtendedLogOn_WritesAtTheLevelOfTheSameName()
        {
            Assert.Equal(new[] { "WARN hello" }, Log(true, LogLevel.Warning));
            Assert.Equal(new[] { "DEBUG hello" }, Log(true, LogLevel.Debug));
        }

        [Fact]
        public void ExtendedLogOff_WritesNothing()
        {
            Assert.Empty(Log(false, LogLevel.Error));
        }

        [Fact]
        public void LoggerFactory_ConfiguresLog4netFromLogConfig()
        {
            // The logger is fetched first because the test expects that call to have configured
            // the repository of LoggerFactory's assembly.
            LoggerFactory.GetLogger<ExtendedLoggingServiceTests>();
            Assert.Contains(LogManager.GetRepository(Assembly.GetAssembly(typeof(LoggerFactory))).GetAppenders(),
                a => a is ConsoleAppender);
        }
    }
}
