/*
 * Hosts the Xamarin.Forms application in a WPF window. The assembly attributes put custom
 * renderers in place for ScrollView, Slider, Switch and WebViewControl. The constructor hooks the
 * App's handler for unhandled dispatcher exceptions and initialises Forms. It then registers the
 * desktop implementations with DependencyService, and only after that loads PriteDor.App.
 */
using PriteDor.WPF.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.WPF;

[assembly: ExportRenderer(typeof(ScrollView), typeof(SolderaScrollViewRenderer))]
[assembly: ExportRenderer(typeof(Slider), typeof(SolderaSliderRenderer))]
[assembly: ExportRenderer(typeof(Switch), typeof(SolderaSwitchRenderer))]
[assembly: ExportRenderer(typeof(PriteDor.Controls.WebViewControl), typeof(SolderaWebViewRenderer))]

namespace PriteDor.WPF
{
    /// <summary>
    /// The main window: hosts the Xamarin.Forms application.
    /// </summary>
    public partial class MainWindow : FormsApplicationPage
    {
        public MainWindow()
        {
            InitializeComponent();

            // Hooked before Forms.Init, so dispatcher exceptions during the rest of start-up
            // already reach the handler; the cast needs the WPF application to be this project's
            // App.
            System.Windows.Application.Current.DispatcherUnhandledException += ((App)System.Windows.Application.Current).App_DispatcherUnhandledException;

            Forms.Init();

            // All registrations come before LoadApplication, so lookups made while the app starts
            // find these implementations.
            DependencyService.Register<BrilaTor.Interfaces.IPlatformSpecificCode, DependencyImplementation.PlatformSpecificCode>();
            DependencyService.Register<BrilaTor.Interfaces.IFileAccess, DependencyImplementation.FileAccess>();
            DependencyService.Register<BrilaTor.Interfaces.IAudioRecording, DependencyImplementation.AudioRecording>();
            DependencyService.Register<PriteDor.Interfaces.Common.IAudioPlayback, DependencyImplementation.AudioPlayback>();
            DependencyService.Register<BrilaTor.Interfaces.ILogger, Models.Logger>();
            DependencyService.Register<BrilaTor.Models.Cars.SolderaMeasureCar.IMeasureCarConnectionHandler, DependencyImplementation.SolderaSmartMeasureCarDiscoverOverUsb>();
            DependencyService.Register<BrilaTor.Models.CommandStations.SolderaBatchTester.ISolderaBatchTesterDiscover, DependencyImplementation.SolderaBatchTesterDiscoverOverUsb>();
            DependencyService.Register<BrilaTor.Files.ILocomotiveProgrammingFileManager, DependencyImplementation.LocomotiveProgrammingFileManager>();
            DependencyService.Register<PriteDor.Interfaces.Common.IClipboard, DependencyImplementation.Clipboard>();
            DependencyService.Register<PriteDor.Interfaces.Common.IPrint, DependencyImplementation.Print>();

            LoadApplication(new PriteDor.App());
        }
    }
}
