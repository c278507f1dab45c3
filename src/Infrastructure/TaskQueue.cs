using System.Collections.Concurrent;
using System.Threading;

namespace TracingApp.Infrastructure
{
    /// <summary>
    /// Runs added tasks in order on a background worker that does not keep the program from exiting.
    /// </summary>
    public class TaskQueue
    {
        private readonly BlockingCollection<SendToApiTask> _tasks = new BlockingCollection<SendToApiTask>();
        private Thread _worker;

        public void RunTaskQueue()
        {
            _worker = new Thread(() =>
            {
                foreach (var task in _tasks.GetConsumingEnumerable())
                    task.Run();
            }) { IsBackground = true };
            _worker.Start();
        }

        public void AddTask(SendToApiTask task)
        {
            _tasks.Add(task);
        }

        /// <summary>
        /// Takes no more tasks and returns once every task added so far has run.
        /// </summary>
        public void FinishTaskQueue()
        {
            _tasks.CompleteAdding();
            _worker.Join();
        }
    }
}
