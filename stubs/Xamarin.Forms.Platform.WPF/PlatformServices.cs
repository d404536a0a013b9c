// Stand-in for Xamarin.Forms.Platform.WPF, which no registry serves: the platform services that
// Forms.Init() installs so that Xamarin.Forms code runs without a renderer. A main-thread queue,
// timers, and alerts and action sheets written to the console and answered from standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.WPF
{
    public class HeadlessPlatformServices : IPlatformServices
    {
        readonly BlockingCollection<Action> mainQueue = new BlockingCollection<Action>();
        readonly Thread mainThread;

        public HeadlessPlatformServices()
        {
            // In this stub a background thread draining a blocking queue takes the place of the
            // WPF dispatcher, and there is no window or message loop behind it.
            mainThread = new Thread(() =>
            {
                // As a UI dispatcher does: awaits on the main thread resume there, and an
                // exception thrown out of an async void handler lands in the loop below.
                SynchronizationContext.SetSynchronizationContext(new MainQueueSynchronizationContext(this));
                foreach (var action in mainQueue.GetConsumingEnumerable())
                {
                    try { action(); }
                    catch (Exception ex) { Console.Error.WriteLine(ex); }
                }
            }) { IsBackground = true, Name = "Forms main thread" };
            mainThread.Start();
        }

        public bool IsInvokeRequired => Thread.CurrentThread != mainThread;

        public string RuntimePlatform => "WPF";

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => mainQueue.Add(action);

        public Ticker CreateTicker() => new QueueTicker(this);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 20;
                case NamedSize.Title: return 24;
                case NamedSize.Header: return 28;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// This stub always gives 0 by 0, whereas the WPF backend measures the native control of
        /// the view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            => new SizeRequest(new Size(0, 0));

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync(uri, cancellationToken);
                return await response.Content.ReadAsStreamAsync();
            }
        }

        /// <summary>
        /// This stub throws, whereas the WPF backend hands out an isolated-storage file for the
        /// application.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// This stub only prints the URI, whereas the WPF backend opens it with the system's
        /// default handler.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("[open] " + uri);

        public void QuitApplication() => Environment.Exit(0);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (!callback())
                    timer.Dispose();
                else
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        class MainQueueSynchronizationContext : SynchronizationContext
        {
            readonly HeadlessPlatformServices services;

            public MainQueueSynchronizationContext(HeadlessPlatformServices services) { this.services = services; }

            public override void Post(SendOrPostCallback d, object state) => services.BeginInvokeOnMainThread(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (!services.IsInvokeRequired)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    services.BeginInvokeOnMainThread(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }

        class QueueTicker : Ticker
        {
            readonly HeadlessPlatformServices services;
            Timer timer;

            public QueueTicker(HeadlessPlatformServices services) { this.services = services; }

            protected override void EnableTimer()
            {
                timer = new Timer(_ => services.BeginInvokeOnMainThread(() => SendSignals(16)), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }

    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
