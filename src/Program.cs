/*
 * Builds the settings, logging and sending services over usersettings.json, picks one command from
 * the first argument, and prints its result to the console. A command that ran then writes a
 * closing line to the extended log. An unknown command or a wrong number of arguments prints the
 * usage and returns without that line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TracingApp.Enums;
using TracingApp.Services;

namespace TracingApp
{
    /// <summary>
    /// The start: runs the one command on its command line against the settings file in the working
    /// directory.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            var userSettingsService = new UserSettingsService("usersettings.json");
            var extendedLoggingService = new ExtendedLoggingService(userSettingsService);
            var sendHoursService = new SendHoursService(userSettingsService, extendedLoggingService);

            switch (args.FirstOrDefault())
            {
                case "version":
                    Console.WriteLine(sendHoursService.CheckCurrentVersion());
                    break;
                // The when guards choose by argument count: check-credentials needs exactly three
                // values after the command, and any other count falls through to the usage text.
                case "check-credentials" when args.Length == 4:
                    Console.WriteLine($"Credentials valid: {sendHoursService.AreCredentialsValid(args[1], args[2], args[3])}");
                    break;
                case "check-user" when args.Length == 3:
                    Console.WriteLine($"Windows user valid: {sendHoursService.IsUserHashValid(args[1], args[2])}");
                    break;
                // ElementAtOrDefault gives null past the end, so with six arguments args[5]
                // becomes info2 and info3, info4 and the external id are null. An unknown helper
                // type name, a date not in yyyy-MM-dd form or an amount that is not a number
                // throws here uncaught.
                case "send" when args.Length >= 5:
                    sendHoursService.SendWorkingTimeAsync(Enum.Parse<HelperType>(args[1]),
                        DateTime.ParseExact(args[2], "yyyy-MM-dd", CultureInfo.InvariantCulture),
                        decimal.Parse(args[3], CultureInfo.InvariantCulture), args[4], args.ElementAtOrDefault(5),
                        args.ElementAtOrDefault(6), args.ElementAtOrDefault(7), args.ElementAtOrDefault(8),
                        null, null, out var errorMessage);
                    if (errorMessage != null)
                        Console.WriteLine(errorMessage);
                    sendHoursService.WaitForAllTasks();
                    break;
                default:
                    Console.WriteLine("Usage:\n  version\n  check-credentials <apiUrl> <login> <password>\n"
                        + "  check-user <apiUrl> <windowsUser>\n"
                        + "  send <helperType> <yyyy-MM-dd> <amount> <info1> [info2] [info3] [info4] [externalId]");
                    return;
            }
            // args[0] exists here because an empty args gives null to the switch, which lands in
            // default and returns.
            extendedLoggingService.Log(new StringBuilder($"Command {args[0]} done."), LogLevel.Info);
        }
    }
}
