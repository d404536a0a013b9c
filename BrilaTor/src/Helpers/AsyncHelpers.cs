using System;
using System.Threading.Tasks;

namespace BrilaTor.Helpers
{
    public static class AsyncHelpers
    {
        /// <summary>
        /// Runs the task on the thread pool and waits for it, so that a caller on the UI thread
        /// cannot deadlock on its own context; the task's exception is thrown as it is.
        /// </summary>
        public static void RunSync(Func<Task> task)
        {
            Task.Run(task).GetAwaiter().GetResult();
        }

        public static T RunSync<T>(Func<Task<T>> task)
        {
            return Task.Run(task).GetAwaiter().GetResult();
        }
    }
}
