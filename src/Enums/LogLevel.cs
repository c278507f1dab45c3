/*
 * Log severity levels with implicit values 0 to 3, so Debug is 3, numerically above Error.
 */
namespace TracingApp.Enums
{
    public enum LogLevel
    {
        Info,
        Warning,
        Error,
        Debug,
    }
}
