using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PriteDor.Tests
{
    /// <summary>
    /// The headless platform's main thread as the tests reach it: run there, and wait there for a
    /// condition.
    /// </summary>
    internal static class Ui
    {
        public static Task<T> OnMain<T>(Func<T> action)
        {
            var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    result.SetResult(action());
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
            });
            return result.Task;
        }

        public static async Task Until(Func<bool> condition, int seconds = 10)
        {
            for (int i = 0; i < seconds * 20; i++)
            {
                if (await OnMain(condition))
                    return;
                await Task.Delay(50);
            }
            throw new TimeoutException();
        }
    }
}
