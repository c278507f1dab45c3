/*
 * Returns log4net loggers by type; any first use of the class runs the static constructor, which
 * loads settings from log.config.
 */
using log4net;
using log4net.Config;
using System;
using System.IO;

namespace TracingApp.Logging
{
    public class LoggerFactory
    {
        private static readonly ILog Logger;

        static LoggerFactory()
        {
            Logger = LogManager.GetLogger(typeof(LoggerFactory));
            // The path is relative, so it resolves against the process's current working
            // directory.
            XmlConfigurator.Configure(new FileInfo("log.config"));
        }

        public static ILog GetLogger<T>() => LogManager.GetLogger(typeof(T));
        public static ILog GetLogger(Type type) => LogManager.GetLogger(type);
    }
}
