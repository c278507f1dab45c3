/*
 * Logging contract that takes a StringBuilder message and a level, with an optional log4net logger
 * defaulting to null.
 */
using System.Text;
using log4net;
using TracingApp.Enums;

namespace TracingApp.Contracts.Services
{
	public interface IExtendedLoggingService
	{
		void Log(StringBuilder message, LogLevel level, ILog targetLogger = null);
	}
}
