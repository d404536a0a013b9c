/*
 * Tests the information menu's tools. One test follows the emergency firmware update from the
 * tools page through the firmware list and the programmer connect page down to the flashed
 * decoder, then a failing download. Others check the calculators on the tools view model, and that
 * the info page follows the shared toolbar only while shown. The constructor and Dispose run
 * around every test; the constructor also points the product server setting at this test's server
 * and lists the device as the only known programmer.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Models.DataStore;
using Devices.SmartProgrammer;
using PriteDor.Views.Common;
using PriteDor.Views.Common.Information;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using static PriteDor.Tests.Ui;

namespace PriteDor.Tests.Tools
{
    /// <summary>
    /// The information menu's tools: the calculators and the emergency firmware update through a
    /// SmartProgrammer, against the programmer and product-server stand-ins.
    /// </summary>
    [Collection("ProgramData")]
    public class ToolsTests : IDisposable
    {
        private readonly ProductServer.Server server = new ProductServer.Server();
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string formerFolder = BrilaTor.Models.App.ProgramDataPath;

        public ToolsTests()
        {
            Forms.Init();
            BrilaTor.Models.App.ProgramDataPath = folder;
            server.Start();
            BrilaTor.Models.App.SetSetting("ProductServerAddress", server.Address);
            // With only this device's address stored, the connect page lists exactly one
            // programmer, which the waits below rely on.
            BrilaTor.Models.App.SetSetting("SolderaSmartProgrammerAddresses", device.Address);
        }

        public void Dispose()
        {
            device.Stop();
            server.Stop();
            BrilaTor.Models.App.ProgramDataPath = formerFolder;
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task EmergencyUpdateFlashesTheDecoderThroughTheChosenProgrammer()
        {
            // The firmware list is built from the product database, so the database has to be
            // filled first.
            Assert.True(await ProductDatabase.Update());
            var app = await OnMain(() => new App());
            app.MainPage.IsPlatformEnabled = true;
            var navigation = app.MainPage.Navigation;
            var tools = await OnMain(() => new ToolsPage());
            await await OnMain(() => navigation.PushAsync(tools));
            tools.ViewModel.UpdateFirmwareCommand.Execute(null);
            await Until(() => Top(app) is FirmwareUpdateDirectPage);
            var page = (FirmwareUpdateDirectPage)Top(app);
            await OnMain(() => { ((IPageController)page).SendAppearing(); return true; });
            await Until(() => page.ViewModel.FirmwareUpdates.Count > 0);
            var row = page.ViewModel.FirmwareUpdates.First(r => r.Type == "IntelliDrive2");
            Assert.Equal("4.2.8", row.FirmwareVersion);

            // Installing first opens the connect page to choose the programmer that will flash the
            // decoder.
            row.InstallUpdateCommand.Execute(null);
            await Until(() => Top(app) is ConnectSolderaSmartProgrammerPage);
            var connect = (ConnectSolderaSmartProgrammerPage)Top(app);
            await OnMain(() => { ((IPageController)connect).SendAppearing(); return true; });
            await Until(() => connect.ViewModel.SolderaSmartProgrammers.Count == 1);
            connect.ViewModel.ConnectCommand.Execute(connect.ViewModel.SolderaSmartProgrammers[0]);

            // The connect page goes, the update runs under the HUD, and the decoder holds the image.
            byte[] image = BrilaTor.Files.ZendalixFirmwareFile.Load(await row.Firmware.GetData()).FirmwareData;
            // The ?? turns a null decoder firmware into an empty array, so the comparison fails
            // rather than throws until flashing is done; the empty modal stack shows the connect
            // page has closed.
            await Until(() => image.SequenceEqual(device.Decoder.Firmware ?? new byte[0]) && navigation.ModalStack.Count == 0, 30);
            Assert.Same(page, Top(app));
            Assert.Equal(SmartProgrammerDevice.ModeOff, device.Mode);

            // A SUSI module's update whose download fails ends in its error, with the HUD gone and the power off.
            string alert = null;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (sender, args) => alert = args.Title);
            var sound = page.ViewModel.FirmwareUpdates.First(r => r.Type == "SolderaSoundModul");
            Assert.NotNull(sound.FirmwareVersion);
            // Stopping the server makes the next firmware download fail.
            server.Stop();
            device.IsTesterAttached = false;
            sound.InstallUpdateCommand.Execute(null);
            await Until(() => Top(app) is ConnectSolderaSmartProgrammerPage);
            connect = (ConnectSolderaSmartProgrammerPage)Top(app);
            await OnMain(() => { ((IPageController)connect).SendAppearing(); return true; });
            await Until(() => connect.ViewModel.SolderaSmartProgrammers.Count == 1);
            connect.ViewModel.ConnectCommand.Execute(connect.ViewModel.SolderaSmartProgrammers[0]);
            await Until(() => alert != null, 30);
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            // An empty popup stack shows no progress popup was left open after the failure.
            Assert.Empty(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack);
            Assert.Equal(SmartProgrammerDevice.ModeOff, device.Mode);
        }

        [Fact]
        public async Task CalculatorsConvertBothWaysOnlyWhileShown()
        {
            Assert.True(await ProductDatabase.Update());
            var tools = await OnMain(() => new ToolsPage());
            var vm = tools.ViewModel;

            // Hidden: edits are dropped.
            vm.LongAddressCalculatorAddress = 1234;
            // While the page is hidden the setter drops the edit, and the address keeps its former
            // value.
            Assert.Equal(151, vm.LongAddressCalculatorAddress);

            await OnMain(() => { ((IPageController)tools).SendAppearing(); return true; });
            vm.LongAddressCalculatorAddress = 1234;
            // 1234 is 4 × 256 + 210, so CV17 holds 4 with the 0xC0 bits set and CV18 holds 210.
            Assert.Equal((0xC0 | 4, 210), (vm.LongAddressCalculatorCV17, vm.LongAddressCalculatorCV18));
            vm.LongAddressCalculatorCV17 = 0xC0 | 39;
            vm.LongAddressCalculatorCV18 = 15;
            // Going the other way, CV17 with low bits 39 and CV18 15 give 39 × 256 + 15, which is
            // 9999.
            Assert.Equal(39 * 256 + 15, vm.LongAddressCalculatorAddress);

            vm.ManufacturerId = 62;
            Assert.Equal("Tams Elektronik GmbH, Germany", vm.ManufacturerName);
            vm.ManufacturerId = 250;
            // An ID with no known manufacturer gives "-".
            Assert.Equal("-", vm.ManufacturerName);

            // CV269 to CV272, set one by one, give back the date they were taken from.
            var date = new DateTime(2023, 7, 14, 9, 30, 5);
            vm.ProductionDateValue = date;
            int[] cvs = { vm.ProductionDateCV269, vm.ProductionDateCV270, vm.ProductionDateCV271, vm.ProductionDateCV272 };
            // Overwriting the date first shows that the four CVs alone rebuild the original value.
            vm.ProductionDateValue = new DateTime(2001, 2, 3);
            vm.ProductionDateCV269 = cvs[0];
            vm.ProductionDateCV270 = cvs[1];
            vm.ProductionDateCV271 = cvs[2];
            vm.ProductionDateCV272 = cvs[3];
            Assert.Equal(date, vm.ProductionDateValue);
        }

        [Fact]
        public async Task InformationFollowsTheSharedToolbarOnlyWhileShown()
        {
            await OnMain(() => new App());
            var info = await OnMain(() => new InfoMasterDetailPage());
            // CurrentPage is set in the same UI-thread call, after appearing, while the info page
            // is shown.
            await OnMain(() => { ((IPageController)info).SendAppearing(); return info.CurrentPage = new ToolsPage(); });
            Assert.True(await FollowsToolbar(info));
            await OnMain(() => { ((IPageController)info).SendDisappearing(); return true; });
            // After disappearing, the page no longer follows the shared toolbar.
            Assert.False(await FollowsToolbar(info));
        }
    }
}
