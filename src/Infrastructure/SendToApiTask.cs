/*
 * Run blocks its thread on a post that was started before this object was built, so the request is
 * already under way while the object waits for its turn. A refused post and a thrown exception
 * both reach the failure action: a refused post passes a fixed message, and an exception passes
 * its own message.
 */
using System;
using System.Threading.Tasks;
using log4net;
using TracingApp.Logging;
using TracingApp.WebApi;

namespace TracingApp.Infrastructure
{
    /// <summary>
    /// Run by the TaskQueue: waits for a report's post, logs its outcome with the time of the call and
    /// hands it to the success or failure action.
    /// </summary>
    public class SendToApiTask
    {
        private static readonly ILog Logger = LoggerFactory.GetLogger<SendToApiTask>();
        private readonly Task<WebApiResponse<string>> _task;
        private readonly DateTime _logDate;
        private readonly Action _onSuccessAction;
        private readonly Action<string> _onFailureAction;

        public SendToApiTask(Task<WebApiResponse<string>> task, DateTime logDate, Action onSuccessAction,
            Action<string> onFailureAction)
        {
            _task = task;
            _logDate = logDate;
            _onSuccessAction = onSuccessAction;
            _onFailureAction = onFailureAction;
        }

        public void Run()
        {
            try
            {
                // GetAwaiter().GetResult() rethrows a faulted task's error as itself rather than
                // wrapped in an AggregateException, so ex.Message below is the message of the
                // original error.
                if (_task.GetAwaiter().GetResult().IsSuccess)
                {
                    Logger.Info($"Working time sent (called at {_logDate:O}).");
                    // An exception thrown by the success action is caught below as well, so the
                    // failure action then runs after it.
                    _onSuccessAction();
                }
                else
                {
                    Logger.Warn($"Working time refused by the server (called at {_logDate:O}).");
                    _onFailureAction?.Invoke("Working time refused by the server.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Working time not sent (called at {_logDate:O}).", ex);
                _onFailureAction?.Invoke(ex.Message);
            }
        }
    }
}
