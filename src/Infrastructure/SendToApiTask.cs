using System;
using System.Threading.Tasks;
using log4net;
using TracingApp.Logging;
using TracingApp.WebApi;

namespace TracingApp.Infrastructure
{
    /// <summary>
    /// Run by the TaskQueue: waits for a report's post and logs its outcome with the time of the call.
    /// </summary>
    public class SendToApiTask
    {
        private static readonly ILog Logger = LoggerFactory.GetLogger<SendToApiTask>();
        private readonly Task<WebApiResponse<string>> _task;
        private readonly DateTime _logData;

        public SendToApiTask(Task<WebApiResponse<string>> task, DateTime logData)
        {
            _task = task;
            _logData = logData;
        }

        public void Run()
        {
            try
            {
                if (_task.GetAwaiter().GetResult().IsSuccess)
                    Logger.Info($"Working time sent (called at {_logData:O}).");
                else
                    Logger.Warn($"Working time refused by the server (called at {_logData:O}).");
            }
            catch (Exception ex)
            {
                Logger.Error($"Working time not sent (called at {_logData:O}).", ex);
            }
        }
    }
}
