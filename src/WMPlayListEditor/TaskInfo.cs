/*
 * Pairs a task with its cancellation source. Cancel does nothing unless both are set; otherwise it
 * blocks until the task ends and swallows the exception that a cancelled or faulted task raises.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WMPlayListEditor
{
    public class TaskInfo
    {
        public Task Task { get; set; }
        public CancellationTokenSource Canceller { get; set; }

        public void Cancel()
        {
            if (Canceller != null && Task != null)
            {
                Canceller.Cancel();
                try
                {
                    Task.Wait();
                }
                catch (Exception) { }
            }
        }
    }
}
