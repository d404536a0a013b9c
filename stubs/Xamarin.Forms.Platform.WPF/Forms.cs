// Stand-in for Xamarin.Forms.Platform.WPF's Forms.Init(): installs the headless platform services
// and answers alerts and action sheets on the console.
using System;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.WPF;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init()
        {
            if (IsInitialized)
                return;
            IsInitialized = true;
            Device.PlatformServices = new HeadlessPlatformServices();
            Device.Info = new HeadlessDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();

            // Alerts and action sheets are printed and answered from standard input in this stub,
            // whereas the WPF backend shows them in a dialog window.
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, args) =>
            {
                Console.WriteLine($"[alert] {args.Title}: {args.Message}");
                if (args.Accept == null)
                {
                    Console.WriteLine($"  [{args.Cancel}]");
                    args.SetResult(false);
                    return;
                }
                Console.Write($"  {args.Accept} (y) / {args.Cancel} (n)? ");
                var answer = Console.ReadLine();
                args.SetResult(answer != null && answer.Trim().StartsWith("y", StringComparison.OrdinalIgnoreCase));
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(typeof(Forms), Page.ActionSheetSignalName, (page, args) =>
            {
                Console.WriteLine($"[choose] {args.Title}");
                var buttons = new System.Collections.Generic.List<string>();
                if (args.Destruction != null) buttons.Add(args.Destruction);
                if (args.Buttons != null) buttons.AddRange(args.Buttons);
                if (args.Cancel != null) buttons.Add(args.Cancel);
                for (int i = 0; i < buttons.Count; i++)
                    Console.WriteLine($"  {i + 1}. {buttons[i]}");
                var answer = Console.ReadLine();
                args.SetResult(int.TryParse(answer, out int n) && n >= 1 && n <= buttons.Count ? buttons[n - 1] : args.Cancel);
            });
        }

        /// <summary>
        /// This stub reports a fixed 1280 by 800 pixels at scale 1, whereas the WPF backend takes
        /// the size and scaling of the actual screen.
        /// </summary>
        class HeadlessDeviceInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1280, 800);
            public override Size ScaledScreenSize => PixelScreenSize;
            public override double ScalingFactor => 1;
        }
    }
}
