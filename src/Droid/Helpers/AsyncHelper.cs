/*
 * Runs an asynchronous function to completion and blocks the caller until it finishes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrilaTra.Droid.Helpers
{
    public static class AsyncHelper
    {
        private static readonly TaskFactory _myTaskFactory = new
          TaskFactory(CancellationToken.None, TaskCreationOptions.None,
                      TaskContinuationOptions.None, TaskScheduler.Default);

        public static TResult RunSync<TResult>(Func<Task<TResult>> func)
        {
            // StartNew returns a task that wraps the function's task; Unwrap flattens it. Starting
            // on the default scheduler keeps the function's awaits off the blocked caller's
            // context, and GetResult rethrows the original exception rather than an
            // AggregateException.
            return AsyncHelper._myTaskFactory.StartNew<Task<TResult>>(func).Unwrap<TResult>().GetAwaiter().GetResult();
        }

        public static void RunSync(Func<Task> func)
        {
            AsyncHelper._myTaskFactory.StartNew<Task>(func).Unwrap().GetAwaiter().GetResult();
        }

    }
}
