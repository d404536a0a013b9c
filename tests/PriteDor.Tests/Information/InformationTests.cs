using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Models.DataStore;
using Devices.SmartProgrammer;
using PriteDor.Views;
using PriteDor.Views.CommandStation;
using PriteDor.Views.Debugger;
using Xamarin.Forms;
using Xunit;
using SmartProgrammer = PriteDor.Models.Implementions.SolderaSmartProgrammer;
using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

namespace PriteDor.Tests.Information
{
    /// <summary>
    /// The information and debugger pages of a SmartProgrammer and its decoder, and its first
    /// connection, on the headless platform against the programmer and product-server stand-ins.
    /// </summary>
    [Collection("ProgramData")]
    public class InformationTests : IAsyncLifetime
    {
        private readonly ProductServer.Server server = new ProductServer.Server();
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string formerFolder = BrilaTor.Models.App.ProgramDataPath;
        private SmartProgrammer programmer;
        private App app;

        public async Task InitializeAsync()
        {
            Forms.Init();
            BrilaTor.Models.App.ProgramDataPath = folder;
            server.Start();
            BrilaTor.Models.App.SetSetting("ProductServerAddress", server.Address);
            Assert.True(await ProductDatabase.Update());
            programmer = new SmartProgrammer(new Station(device.Address));
            Assert.True(await programmer.Connect());
            app = await OnMain(() => new App());
            app.MainPage.IsPlatformEnabled = true;
        }

        public async Task DisposeAsync()
        {
            await programmer.Disconnect();
            device.Stop();
            server.Stop();
            BrilaTor.Models.App.ProgramDataPath = formerFolder;
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task FirstConnectionStoresTheDetectedWiFiNetworkAndGoesOnToTheMainPage()
        {
            device.Configuration["WiFiSsid"] = string.Empty;
            Assert.True(programmer.IsFirstConnection);
            var page = await Show(() => new SolderaSmartProgrammerWelcomePage(programmer));
            Assert.False(page.ViewModel.CanConnectToWiFi);

            // No network detected or typed: Connect is refused and nothing is stored.
            await OnMain(() => Click(page.ToolbarItemConnect));
            Assert.Same(page, Top());
            Assert.Equal(string.Empty, device.Configuration["WiFiSsid"]);

            BrilaTor.Models.App.SetSetting("LocalWiFiSsid", "Railway room");
            await OnMain(() => Click(page.ToolbarItemRefresh));
            Assert.Equal("Railway room", page.ViewModel.WiFiSsid);
            page.ViewModel.WiFiPassword = "secret";
            await OnMain(() => Click(page.ToolbarItemConnect));
            await Until(() => Top() is MainPage);
            Assert.Equal("Railway room", device.Configuration["WiFiSsid"]);
            Assert.Equal("secret", device.Configuration["WiFiPassword"]);
            Assert.False(programmer.IsFirstConnection);
            Assert.DoesNotContain(page, app.MainPage.Navigation.NavigationStack);
        }

        [Fact]
        public async Task SkipGoesOnToTheMainPageWithoutStoringANetwork()
        {
            device.Configuration["WiFiSsid"] = string.Empty;
            var page = await Show(() => new SolderaSmartProgrammerWelcomePage(programmer));
            await OnMain(() => Click(page.ToolbarItemSkip));
            await Until(() => Top() is MainPage);
            Assert.True(programmer.IsFirstConnection);
        }

        [Fact]
        public async Task FirmwarePageInstallsThePublishedFirmwareIntoTheProgrammer()
        {
            var page = await Show(() => new FirmwarePage(programmer));
            Assert.Equal("1.4.0", page.ViewModel.Firmware1CurrentVersion);
            await Until(() => page.ViewModel.Firmware1AvailableVersion == "1.6.2" && page.ToolbarItems.Contains(page.ToolbarInstallUpdate));

            await OnMain(() => Click(page.ToolbarInstallUpdate));
            await Until(() => !page.ToolbarItems.Contains(page.ToolbarInstallUpdate), 20);
            Assert.Equal(new Version(1, 6, 2), device.FirmwareVersion);
            Assert.Equal(await (await SoftwareVersion.GetSoftwareVersion(Station.SolderaSmartProgrammerSoftwareId)).GetData(), device.ProgrammerFirmware);
            Assert.Equal("1.6.2", page.ViewModel.Firmware1CurrentVersion);
            Assert.False(await programmer.FirmwareCheckUpdate());
        }

        private async Task<T> Show<T>(Func<T> create) where T : Page
        {
            T page = await OnMain(create);
            await await OnMain(() => app.MainPage.Navigation.PushAsync(page));
            await OnMain(() => { page.IsPlatformEnabled = true; ((IPageController)page).SendAppearing(); return true; });
            return page;
        }

        private Page Top()
        {
            return ((NavigationPage)app.MainPage).CurrentPage;
        }

        private static bool Click(ToolbarItem item)
        {
            ((IMenuItemController)item).Activate();
            return true;
        }

        private static Task<T> OnMain<T>(Func<T> action)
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

        private static async Task Until(Func<bool> condition, int seconds = 10)
        {
            for (int i = 0; i < seconds * 20; i++)
            {
                if (await OnMain(condition))
                {
                    return;
                }
                await Task.Delay(50);
            }
            throw new TimeoutException();
        }
    }
}
