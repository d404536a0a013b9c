/*
 * Drives PriteDor's pages on the main thread to check three things: the welcome tiles create
 * projects of the right decoder, an edited project saves to bytes and reopens unchanged, and a
 * project is written to the decoder of a SmartProgrammerDevice. Each test instance moves the
 * program-data path to a fresh temporary folder. It also starts a local product server and stores
 * the server's and the device's addresses as settings, so ProductDatabase.Update and programmer
 * discovery reach them; Dispose stops both and restores the path. The Show helper creates, pushes
 * and marks a page as appearing in that order, and the tests wait with Until wherever a result
 * arrives later.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Interfaces;
using BrilaTor.Models;
using BrilaTor.Models.DataStore;
using Devices.SmartProgrammer;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Create;
using PriteDor.Views;
using PriteDor.Views.CommandStation;
using PriteDor.Views.Create;
using PriteDor.Views.Information;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;

namespace PriteDor.Tests.NewAndOpenedProjects
{
    /// <summary>
    /// New projects from the welcome page's tiles, a project's name, address and symbol saved and
    /// opened again, and a project written to the decoder on the SmartProgrammer stand-in's track.
    /// </summary>
    [Collection("ProgramData")]
    public class NewAndOpenedProjectsTests : IDisposable
    {
        /// <summary>
        /// Started in the constructor, before its Address is stored as the ProductServerAddress
        /// setting; stopped again in Dispose.
        /// </summary>
        private readonly ProductServer.Server server = new ProductServer.Server();
        /// <summary>
        /// Started as soon as the field is set, so its Address already exists when the constructor
        /// stores it.
        /// </summary>
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        /// <summary>
        /// A new folder name per test instance; the "N" format gives 32 hex digits without hyphens.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read during field initialization, before the constructor replaces the path, so Dispose
        /// can put the former value back.
        /// </summary>
        private readonly string formerFolder = BrilaTor.Models.App.ProgramDataPath;

        public NewAndOpenedProjectsTests()
        {
            Forms.Init();
            // The path is switched before any setting is written. The "ProgramData" collection
            // keeps the classes that change this static path from running in parallel with each
            // other.
            BrilaTor.Models.App.ProgramDataPath = folder;
            server.Start();
            BrilaTor.Models.App.SetSetting("ProductServerAddress", server.Address);
            BrilaTor.Models.App.SetSetting("SolderaSmartProgrammerAddresses", device.Address);
        }

        /// <summary>
        /// Stops the device and server first, then restores the path, then removes everything the
        /// tests wrote under the folder.
        /// </summary>
        public void Dispose()
        {
            device.Stop();
            server.Stop();
            BrilaTor.Models.App.ProgramDataPath = formerFolder;
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The save dialog, answered with the data kept.
        /// </summary>
        private class SavedFile : IFileAccess
        {
            /// <summary>
            /// Static because DependencyService creates its own instance, so the test can only read
            /// the saved bytes from here; each save overwrites the last.
            /// </summary>
            public static byte[] Data;

            public bool HasFileAccess => true;

            /// <summary>
            /// Ignores options and name, keeps the bytes and always reports success.
            /// </summary>
            public Task<bool> SaveDataToFile(FilePickerOptions options, byte[] data, string name = null)
            {
                Data = data;
                return Task.FromResult(true);
            }

            /// <summary>
            /// Opening is not expected in these tests, so both open methods throw if called.
            /// </summary>
            public Task<byte[]> OpenFileAndGetData(FilePickerOptions options) => throw new NotSupportedException();

            public Task<Stream> OpenFileAndGetStream(FilePickerOptions options) => throw new NotSupportedException();
        }

        [Fact]
        public async Task NewProjectPagesOpenTheNewProjectsMainPage()
        {
            // The templates and decoder rows used below come from the product database fetched
            // from the local server.
            Assert.True(await ProductDatabase.Update());
            // OnMain runs the factory on the main thread and hands back its result.
            var app = await OnMain(() => new App());
            app.MainPage.IsPlatformEnabled = true;
            var navigation = app.MainPage.Navigation;

            // A template is a product database row of the tile's model; choosing one opens the
            // unsaved project for its plug.
            var template = await Show(navigation, () => new BeginWithTemplatePage(eDecoderModel.SolderaSmartDecoder4_1));
            // Templates load after the page appears, so the count is awaited rather than read at
            // once.
            await Until(() => template.ViewModel.Templates.Count > 0);
            Assert.All(template.ViewModel.Templates, t => Assert.True(t.DecoderModel.Class.StartsWith("IntelliDrive2") && !t.DecoderModel.HasFeatureSolderaSound));
            // The page's single ListView is taken from its StackLayout; setting SelectedItem is
            // how a template is chosen.
            var list = ((StackLayout)template.Content).Children.OfType<ListView>().Single();
            await OnMain(() => list.SelectedItem = template.ViewModel.Templates.Single(t => t.Title == "SmartDecoder 4.1 NEM652"));
            await Until(() => Top(app) is MainPage, 20);
            var project = Assert.IsType<ProjectFile>(((MainPage)Top(app)).ViewModel.CurrentObject);
            Assert.Equal(eDecoderModel.SolderaSmartDecoder4_1, project.DecoderType);
            Assert.Equal(eConnectorPlug._8_Pin_Quick_Dismantling, project.ConnectorPlug);
            Assert.IsType<SolderaSmartDecoder4_1>(project.DecoderInternal);
            // A new project has not been saved yet, so FileSaveState is false.
            Assert.False(project.FileSaveState);
            // Copying the project onto its decoder leaves nothing to store.
            Assert.True(project.StoreChangesState);

            // Going on from the empty page opens one MainPage with an empty NMRA DCC project.
            var empty = await Show(navigation, () => new BeginWithEmptyPage(eDecoderModel.NMRA_DCC));
            // The stack depth is taken before the tap, so the check below can prove that exactly
            // one page was pushed.
            int depth = navigation.NavigationStack.Count;
            // Activate acts as a tap on the toolbar item; the lambda returns true only so OnMain
            // has a value to return.
            await OnMain(() => { ((IMenuItemController)empty.ToolbarItemGoToMainForm).Activate(); return true; });
            await Until(() => Top(app) is MainPage, 20);
            // Gives any second, unwanted push time to land before the stack is counted.
            await Task.Delay(500);
            Assert.Equal(depth + 1, navigation.NavigationStack.Count);
            var nmra = Assert.IsType<ProjectFile>(((MainPage)Top(app)).ViewModel.CurrentObject);
            Assert.Equal(eDecoderModel.NMRA_DCC, nmra.DecoderType);
            Assert.False(nmra.FileSaveState);
            // After the page disappears, FollowsToolbar must report false for it.
            await OnMain(() => { ((IPageController)empty).SendDisappearing(); return true; });
            Assert.False(await FollowsToolbar(empty));
        }

        [Fact]
        public async Task SoundAndFunctionDecoderTilesMakeProjectsOfTheirDecoders()
        {
            Assert.True(await ProductDatabase.Update());
            // Rows are read after the update, so they hold the server's decoder models.
            var rows = await DecoderModel.GetDecoderModels();

            // As the 4.1 Sound tile creates it: the sound decoder, with its slots.
            var sound = new BeginWithTemplateViewModel(eDecoderModel.SolderaSmartDecoder4_1S).CreateProject(rows.Single(row => row.Name == "SmartDecoder 4.1 Sound NEM651"));
            Assert.IsType<SolderaSmartDecoder4_1Sound>(sound.DecoderInternal);
            Assert.Equal(32, sound.GetSoundslots().Length);

            // The function decoder row goes through the 4.0 tile's view model and yields a decoder
            // with four connectors.
            var function = new BeginWithTemplateViewModel(eDecoderModel.SolderaSmartDecoder4_0).CreateProject(rows.Single(row => row.Name == "FunctionDecoder 4 outputs"));
            Assert.IsType<SolderaFunctionDecoder46212>(function.DecoderInternal);
            Assert.Equal(4, function.GetConnectors().Length);
        }

        [Fact]
        public async Task EditedProjectIsSavedThroughMainPageAndOpensWithItsValues()
        {
            Assert.True(await ProductDatabase.Update());
            var project = new ProjectFile(new LocomotiveProgrammingFile { DecoderType = eDecoderModel.SolderaSmartDecoder4_1, ConnectorPlug = eConnectorPlug._8_Pin_Quick_Dismantling });
            var main = await OnMain(() => new MainPage(project));
            var name = await OnMain(() => new NamePage(project));
            var address = await OnMain(() => new AddressPage(project));
            var symbol = await OnMain(() => new SymbolPage(project));
            // The pages are only constructed at this point; FileSaveState is still true, so
            // creating them must not mark the project as changed.
            Assert.True(project.FileSaveState);

            await OnMain(() => name.ViewModel.Name = "BR 218");
            await OnMain(() => address.ViewModel.HasLongAddress = true);
            await OnMain(() => address.ViewModel.LongAddress = 1234);
            await OnMain(() => symbol.ViewModel.Symbol = 7);
            // Edits made through the view models mark the project unsaved, and the save icon
            // switches to its "_red.png" file.
            Assert.False(project.FileSaveState);
            Assert.EndsWith("_red.png", ((FileImageSource)main.ToolbarItemSave.IconImageSource).File);

            // Registered before the save is tapped, so the save dialog resolves to SavedFile.
            DependencyService.Register<IFileAccess, SavedFile>();
            await OnMain(() => { ((IMenuItemController)main.ToolbarItemSave).Activate(); return true; });
            // Both the flag and the icon's switch back to "_white.png" are awaited, since they may
            // change at different moments.
            await Until(() => project.FileSaveState && ((FileImageSource)main.ToolbarItemSave.IconImageSource).File.EndsWith("_white.png"));

            // CV17 and CV18 hold no more than 14 bits: a longer address is refused and nothing stored.
            await OnMain(() => address.ViewModel.LongAddress = 20000);
            // The largest 14-bit value is 16383; 20000 is above it, so LongAddress keeps 1234 and
            // FileSaveState stays true.
            Assert.Equal(1234, address.ViewModel.LongAddress);
            Assert.True(project.FileSaveState);

            // Opened again, the pages show the saved values and change nothing by showing them.
            var opened = new ProjectFile(LocomotiveProgrammingFile.LoadFromStream(new MemoryStream(SavedFile.Data)));
            name = await OnMain(() => new NamePage(opened));
            address = await OnMain(() => new AddressPage(opened));
            symbol = await OnMain(() => new SymbolPage(opened));
            Assert.Equal("BR 218", name.ViewModel.Name);
            Assert.True(address.ViewModel.HasLongAddress);
            Assert.Equal(1234, address.ViewModel.LongAddress);
            Assert.Equal(7, symbol.ViewModel.Symbol);
            Assert.Equal(eConnectorPlug._8_Pin_Quick_Dismantling, opened.ConnectorPlug);
            Assert.True(opened.FileSaveState);
            // A freshly opened project must report both its file and its decoder state as
            // unchanged.
            Assert.True(opened.StoreChangesState);
        }

        [Fact]
        public async Task ProjectIsWrittenToTheDecoderOnTheChosenProgrammer()
        {
            Assert.True(await ProductDatabase.Update());
            // An XP5.1 project with a 22-pin plug, a name, an icon and a long address, all to be
            // written to the device's decoder.
            var project = new ProjectFile(new LocomotiveProgrammingFile { DecoderType = eDecoderModel.SolderaSmartDecoderXP5_1, ConnectorPlug = eConnectorPlug._22_Pin_Quick_Dismantling });
            project.RailComLocomotiveName = "BR 218";
            project.RailComLocomotiveIcon = 7;
            project.HasLongDccAddress = true;
            project.LongDccAddress = 1234;
            // Set before the App and page are created, so the write page takes this project as the
            // one to write.
            MasterViewModel.OpenObject = project;
            var app = await OnMain(() => new App());
            app.MainPage.IsPlatformEnabled = true;
            var page = await Show(app.MainPage.Navigation, () => new WriteProjectToDecoderPage());
            var vm = page.ViewModel;

            // Only the device's address is in the settings, so exactly one programmer is expected.
            await Until(() => vm.SmartProgrammers.Count == 1);
            var list = ((StackLayout)page.Content).Children.OfType<ListView>().Single();
            await OnMain(() => list.SelectedItem = vm.SmartProgrammers[0]);
            // Selecting the programmer connects it and reads the decoder; writing becomes possible
            // only after that, which may take up to the limit of 30.
            await Until(() => vm.CanWriteToDecoder, 30);
            // Before the write, the decoder still answers with address 3.
            Assert.Equal("3", vm.DecoderDetail.DecoderAddress);
            // The decoder's 5.1.12 is older than the database's 5.1.14: Update comes first.
            Assert.True(vm.CanUpdateDecoder);
            // The Update item is placed first among the page's toolbar items.
            Assert.Same(page.ToolbarItemUpdate, page.ToolbarItems.First());

            await OnMain(() => { ((IMenuItemController)page.ToolbarItemWrite).Activate(); return true; });
            // Waits until the decoder detail read back after the write shows the new address.
            await Until(() => vm.CanWriteToDecoder && vm.DecoderDetail.DecoderAddress == "1234", 60);
            Assert.Equal(1234, device.Decoder.Address);
            // CVs 349 to 354 are read with the arguments 8 and 0, one character per CV and '?' for
            // a failed read; the six CVs match the six characters of "BR 218".
            Assert.Equal("BR 218", new string(Enumerable.Range(349, 6).Select(cv => device.Decoder.TryReadPaged(8, 0, cv, out byte c) ? (char)c : '?').ToArray()));
            Assert.True(device.Decoder.TryReadPaged(8, 0, 348, out byte icon) && icon == 7);
            // After writing, the programmer has switched the track power off.
            Assert.Equal(SmartProgrammerDevice.ModeOff, device.Mode);

            // Update flashes the database's firmware through the programmer.
            await OnMain(() => { ((IMenuItemController)page.ToolbarItemUpdate).Activate(); return true; });
            // The update counts as finished once the decoder holds firmware, has left the
            // bootloader and the page is idle and writable again.
            await Until(() => device.Decoder.Firmware != null && !device.Decoder.IsInBootloader && vm.CanWriteToDecoder && !vm.IsBusy, 60);

            // Leaving the page disconnects the programmer and hides Update.
            await OnMain(() => { ((IPageController)page).SendDisappearing(); return true; });
            // Disappearing drops the programmer from the view model.
            Assert.Null(vm.SmartProgrammer);
            Assert.DoesNotContain(page.ToolbarItemUpdate, ToolbarItemsViewModel.GetInstance().ToolbarItems);
            Assert.False(await FollowsToolbar(page));
        }

        /// <summary>
        /// Creates the page on the main thread, pushes it and then signals appearing explicitly, in
        /// that order, so the page is already on the stack when it appears.
        /// </summary>
        private static async Task<T> Show<T>(INavigation navigation, Func<T> create) where T : Page
        {
            var page = await OnMain(create);
            // OnMain returns the push's own Task; the outer await unwraps it and the inner await
            // waits for the push to finish.
            await await OnMain(() => navigation.PushAsync(page));
            await OnMain(() => { ((IPageController)page).SendAppearing(); return true; });
            return page;
        }
    }
}
