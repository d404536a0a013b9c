/*
 * Drives the CV pages end to end on the headless platform. Each test wraps a model around a
 * SolderaSmartProgrammer station that talks to a SmartProgrammerDevice, then opens a page from the
 * "cv" menu group inside a MasterViewModel and raises its appearing event. From there it runs
 * commands and toolbar items, waiting with Until for the rows, messages and device state they lead
 * to. Every step that touches a page or view model goes through OnMain. The ProgramData collection
 * keeps xUnit from running these tests alongside others in that collection, since
 * App.ProgramDataPath is static and is changed here.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Interfaces;
using BrilaTor.Models;
using BrilaTor.Models.Cars;
using BrilaTor.Models.DataStore;
using BrilaTor.Translation;
using Devices.SmartProgrammer;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using PriteDor.ViewModels.CV;
using PriteDor.Views.CV;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;
using SmartProgrammerModel = PriteDor.Models.Implementions.SolderaSmartProgrammer;
using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

namespace PriteDor.Tests.CV
{
    using App = BrilaTor.Models.App;

    /// <summary>
    /// The CV pages, opened through the menu on the headless platform, against the SmartProgrammer
    /// stand-in, in a program-data folder of their own.
    /// </summary>
    [Collection("ProgramData")]
    public class CvPagesTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test gets its own
        /// started device and its own folder, and Dispose stops and removes them.
        /// </summary>
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        /// <summary>
        /// A GUID with format "N" gives 32 hex digits and no dashes, so every test has a folder
        /// name no other test shares. The folder is not created here, which is why Dispose checks
        /// that it exists.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so this keeps the path that was in
        /// force before the constructor points App.ProgramDataPath at the new folder.
        /// </summary>
        private readonly string formerFolder = App.ProgramDataPath;
        private readonly Station station;

        public CvPagesTests()
        {
            // Forms.Init must come before any page or view model is built.
            Forms.Init();
            // Switched to the per-test folder before the station is built. Dispose puts the former
            // path back.
            App.ProgramDataPath = folder;
            station = new Station(device.Address);
        }

        public void Dispose()
        {
            // The station is disconnected while the device still runs, and only then is the device
            // stopped.
            station.Disconnect().Wait();
            device.Stop();
            App.ProgramDataPath = formerFolder;
            // Deleted recursively with everything the test left in it.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>
        /// The platform's save dialog: keeps what it is given and answers Saved.
        /// </summary>
        private class SavedFile : IFileAccess
        {
            /// <summary>
            /// These are static because DependencyService builds the instance that the page uses.
            /// The test sets Saved before exporting and reads Options and Data afterwards.
            /// </summary>
            public static bool Saved = true;
            public static FilePickerOptions Options;
            public static byte[] Data;

            public bool HasFileAccess => true;

            public Task<bool> SaveDataToFile(FilePickerOptions options, byte[] data, string name = null)
            {
                Options = options;
                Data = data;
                return Task.FromResult(Saved);
            }

            public Task<byte[]> OpenFileAndGetData(FilePickerOptions options) => throw new NotSupportedException();

            public Task<Stream> OpenFileAndGetStream(FilePickerOptions options) => throw new NotSupportedException();
        }

        [Fact]
        public async Task CvPageReadsAndWritesTheProgrammersDecoderAndRefusesWhatNoCvHolds()
        {
            var programmer = new SmartProgrammerModel(station);
            // Passing a null page opens the group's first entry, which for a programmer is the CV
            // read and write page.
            var master = await Open(programmer, null);
            Assert.Equal(new[] { "Read and write CVs", "SUSI CVs", "Changed CVs", "Export CVs" }, master.LeftMenuItems.Select(item => item.Title));
            var page = Assert.IsType<ConfigurationVariablePage>(master.CurrentPage);
            // Appearing puts the device into rail operation, as the next assertion shows.
            await Appear(page);
            Assert.Equal(SmartProgrammerDevice.ModeRailOperation, device.Mode);
            var vm = page.ViewModel;

            // Each read adds its rows. The device's decoder holds CV1=3 and CV29=6, so after both
            // reads Rows gives "1=3 29=6".
            await Run(vm.ReadCvCommand, () => vm.ConfigurationVariableNumbers = "1");
            await Run(vm.ReadCvCommand, () => vm.ConfigurationVariableNumbers = "29");
            await Until(() => Rows(vm) == "1=3 29=6");

            // Run applies its inputs in the order given, here the value first and then the CV
            // number, before it executes the command.
            await Run(vm.WriteCvCommand, () => vm.ConfigurationVariableValue = "42", () => vm.ConfigurationVariableNumbers = "1");
            await Until(() => Rows(vm) == "1=42 29=6");
            // Reading the device's decoder directly shows that the write reached the hardware and
            // not only the row.
            Assert.True(device.Decoder.TryRead(1, out byte written) && written == 42);
            // This changes CV29 behind the page's back, so the range read "1-29" must pick up 7 in
            // place of the 6 read earlier.
            device.Decoder.Set(29, 7);
            await Run(vm.ReadCvCommand, () => vm.ConfigurationVariableNumbers = "1-29");
            await Until(() => Rows(vm).StartsWith("1=42 2=1 3=8") && Rows(vm).EndsWith("29=7"));

            // A value is a byte and a CV number lies from 1 to 1024; neither reaches the decoder else.
            // A refusal comes before anything is sent, so its message is shown at once.
            await Run(vm.WriteCvCommand, () => vm.ConfigurationVariableValue = "256", () => vm.ConfigurationVariableNumbers = "1");
            Assert.Equal(Translation.GetTranslation("error.cvValueOutOfRange"), await OnMain(() => vm.Message));
            // Each case is refused with the same message: 1025 is above the range, 0 is below it,
            // "8-2" runs backwards, "1-2-3" has two dashes and "x" is not a number.
            foreach (string numbers in new[] { "1025", "0", "8-2", "1-2-3", "x" })
            {
                await Run(vm.WriteCvCommand, () => vm.ConfigurationVariableValue = "5", () => vm.ConfigurationVariableNumbers = numbers);
                Assert.Equal(Translation.GetTranslation("error.cvNumberOutOfRange"), await OnMain(() => vm.Message));
            }
            // CV1 still holds 42, which shows that none of the refused writes reached the decoder.
            Assert.True(device.Decoder.TryRead(1, out written) && written == 42);

            // Above CV256 the page and bank last read from CV31 and CV32 count; a CV the decoder lacks is named.
            await Run(vm.ReadCvCommand, () => vm.ConfigurationVariableNumbers = "31-32");
            // The reads leave CV31=0 and CV32=255 in force, and the next row records that page and
            // bank.
            await Until(() => Rows(vm).Contains("31=0 32=255"));
            await Run(vm.ReadCvCommand, () => vm.ConfigurationVariableNumbers = "257");
            // The CV257 row keeps the CV32 value that was in force when it was read.
            await Until(() => vm.Items.Any(row => row.Index == 257 && row.Cv32 == 255 && row.Value == 0xA2));
            await Run(vm.ReadCvCommand, () => vm.ConfigurationVariableNumbers = "1000");
            await Until(() => vm.Message == "No answer for CV 1000.");

            // Only the CV written differs from the value first read.
            var changed = await OnMain(() => new ChangedConfigurationVariablesPage(programmer));
            await Appear(changed);
            await Until(() => Rows(changed.ViewModel) == "1=42 29=7");
        }

        [Fact]
        public async Task BasicCvsAreReadOnTheProgrammingTrackAndWrittenAtOnceOrWhenStored()
        {
            var decoder = new DefaultDecoder(new Locomotive(station, "3").Decoder);
            var page = Assert.IsType<BasicConfigurationPage>((await Open(decoder, null)).CurrentPage);
            await Appear(page);
            var vm = page.ViewModel;
            // The info title is checked for "CV 3: 8" to know that the first read has finished.
            await Until(() => vm.Info != null && vm.Info.Title.Contains("CV 3: 8"));
            Assert.Equal(SmartProgrammerDevice.ModeProgTrack, device.Mode);
            // These are the values of CV1, CV2, CV3, CV4, CV5, CV6 and CV29 in that order. Later
            // steps confirm the order: Acceleration is stored to CV3 and Deceleration is written
            // to CV4.
            Assert.Equal(new byte[] { 3, 1, 8, 6, 255, 128, 6 }, new[] { vm.Address, vm.StartVoltage, vm.Acceleration, vm.Deceleration, vm.MaximumVoltage, vm.MediumVoltage, vm.Configuration });
            Assert.True(vm.Info.IsVisible);

            // Kept until stored: the changed page marks it and stores it.
            Assert.Contains(page.ToolbarItemStoreConfiguration, ToolbarItemsViewModel.GetInstance().ToolbarItems);
            // The value only changes in the model, so the device still reads 8 and the decoder
            // reports unstored changes.
            await OnMain(() => vm.Acceleration = 12);
            Assert.True(device.Decoder.TryRead(3, out byte value) && value == 8);
            Assert.False(decoder.StoreChangesState);
            var changed = await OnMain(() => new ChangedConfigurationVariablesPage(decoder));
            await Appear(changed);
            // The "*" marks CV3 as changed but not yet written. After StoreCommand it disappears
            // and the device holds 12.
            await Until(() => Rows(changed.ViewModel) == "3=12*");
            await Run(changed.ViewModel.StoreCommand);
            await Until(() => Rows(changed.ViewModel) == "3=12");
            Assert.True(device.Decoder.TryRead(3, out value) && value == 12);
            Assert.True(decoder.StoreChangesState);
            // Disappearing returns the device to rail operation and removes the store item from
            // the toolbar.
            await OnMain(() => { ((IPageController)page).SendDisappearing(); return true; });
            Assert.Equal(SmartProgrammerDevice.ModeRailOperation, device.Mode);
            Assert.DoesNotContain(page.ToolbarItemStoreConfiguration, ToolbarItemsViewModel.GetInstance().ToolbarItems);

            // Written at once: nothing to store. Without the info box setting the box hides.
            decoder.Decoder.AutomaticWriteConfigurationVariable = true;
            PriteDor.Models.Datastore.IsShowCvInfoBoxEnabled = false;
            // A fresh page is built after both settings have been changed.
            page = await OnMain(() => new BasicConfigurationPage());
            await Appear(page);
            await Until(() => page.ViewModel.Info != null);
            Assert.False(page.ViewModel.Info.IsVisible);
            Assert.DoesNotContain(page.ToolbarItemStoreConfiguration, ToolbarItemsViewModel.GetInstance().ToolbarItems);
            await OnMain(() => page.ViewModel.Deceleration = 9);
            // CV4 takes the new deceleration at once, without any store step.
            Assert.True(device.Decoder.TryRead(4, out value) && value == 9);
        }

        [Fact]
        public async Task SusiCvsAreReadAndWrittenWhileSusiPowerIsOn()
        {
            var programmer = new SmartProgrammerModel(station);
            var master = await Open(programmer, typeof(SusiConfigurationVariablesPage));
            var page = (SusiConfigurationVariablesPage)master.CurrentPage;
            await Appear(page);
            var vm = page.ViewModel;

            // With SUSI power still off, a read gets no answer and the page shows that message.
            await Run(page.ToolbarItemRead);
            await Until(() => vm.Message == Translation.GetTranslation("error.susiNoAnswer"));
            // Index 1 of the power items switches SUSI power on, which the device reports as its
            // external-command mode with SUSI device 0.
            await Run(page.ToolbarItemsSusiPowerState[1]);
            await Until(() => vm.IsSusiEnabled);
            Assert.Equal((SmartProgrammerDevice.ModeSusiExtCommand, 0), (device.Mode, device.SusiDevice));

            await Run(page.ToolbarItemRead);
            await Until(() => Rows(vm) == "900=162 980=0 1021=0");
            // Every SUSI row records CV1021 as 0.
            Assert.All(vm.Items, row => Assert.Equal((byte)0, row.Cv1021));
            // The row is edited directly, and Write sends CV900, the first row, with the value 77.
            vm.Items[0].Value = 77;
            await Run(page.ToolbarItemWrite);
            await Until(() => device.Decoder.TryRead(900, out byte value) && value == 77);

            // Leaving the page switches SUSI power off.
            await OnMain(() => { ((IPageController)page).SendDisappearing(); return true; });
            Assert.Equal(SmartProgrammerDevice.ModeOff, device.Mode);
            Assert.False(vm.IsSusiEnabled);
        }

        [Fact]
        public async Task ExportSavesTheKnownCvsThroughTheFileAccess()
        {
            var programmer = new SmartProgrammerModel(station);
            // Setting the mode directly lets the decoder read CV29 and then CV1 before any page
            // exists. The export page must show them sorted by CV number and not in the order they
            // were read.
            station.Mode = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums.eSolderaSmartProgrammerPowerMode.ProgTrack;
            await programmer.Decoder.ReadConfigurationVariable(0, 0, 29);
            await programmer.Decoder.ReadConfigurationVariable(0, 0, 1);
            // Registered before the page is opened, so that the export reaches SavedFile.
            DependencyService.Register<IFileAccess, SavedFile>();
            var page = (ExportConfigurationVariablesPage)(await Open(programmer, typeof(ExportConfigurationVariablesPage))).CurrentPage;
            await Appear(page);
            await Until(() => Rows(page.ViewModel) == "1=3 29=6");

            SavedFile.Saved = true;
            await Run(page.ExportToolbarItem);
            await Until(() => page.ViewModel.Message == Translation.GetTranslation("info.cvsExported"));
            // The export is a semicolon-separated file with CRLF line ends and a header. There is
            // one line per known CV in CV order, giving CV31, CV32, the CV number and the value,
            // for example "0;0;1;3".
            Assert.Equal("CV31;CV32;CV;Value\r\n0;0;1;3\r\n0;0;29;6\r\n", Encoding.UTF8.GetString(SavedFile.Data));
            Assert.Equal("csv", SavedFile.Options.FileExtension);

            // If the save dialog reports that nothing was saved, the page shows the failure
            // message in place of the success one.
            SavedFile.Saved = false;
            await Run(page.ExportToolbarItem);
            await Until(() => page.ViewModel.Message == Translation.GetTranslation("error.cvsNotExported"));
        }

        [Fact]
        public async Task ProjectCvsAreThoseItsDecoderClassLaysOutAndAreWrittenToItsDecoder()
        {
            await App.Database.InsertAsync(new DecoderModel { Manufacturer = "A2000000", Model = "380C3C29", Class = "XP5_1", Socket = "652", HasFeatureSolderaSound = true });
            var project = new ProjectFile(new LocomotiveProgrammingFile { DecoderType = eDecoderModel.SolderaSmartDecoderXP5_1, ConnectorPlug = eConnectorPlug._8_Pin_Quick_Dismantling });
            Assert.NotNull(project.DecoderInternal);
            // Changed after the project was built, so the changed page lists CV370 with the new
            // value and the "*" of a value not yet written.
            project.Servo1PositionA = 40;

            // Only what changed since the project was loaded counts as changed.
            var changed = Assert.IsType<ChangedConfigurationVariablesPage>((await Open(project, null)).CurrentPage);
            await Appear(changed);
            await Until(() => Rows(changed.ViewModel) == "370=40*");

            var page = (ProjectConfigurationVariablesPage)(await Open(project, typeof(ProjectConfigurationVariablesPage))).CurrentPage;
            await Appear(page);
            var vm = page.ViewModel;
            await Until(() => vm.Items.Length > 50);
            // The servo's CV370 is laid out under CV31=8, while CV29 carries no CV31 at all.
            Assert.Contains(vm.Items, row => row.Index == 370 && row.Cv31 == 8 && row.Value == 40);
            Assert.Contains(vm.Items, row => row.Index == 29 && row.Cv31 == null);
            Assert.Contains(vm.Items, row => row.ValueOld == "*");
            // A row follows its CV and tells its list that its value text changed.
            var servo = vm.Items.First(row => row.Index == 370);
            string announced = null;
            // This keeps only the last property name raised, so ValueString must be the last one
            // announced when the project value changes.
            servo.PropertyChanged += (sender, e) => announced = e.PropertyName;
            project.Servo1PositionA = 41;
            Assert.Equal((nameof(servo.ValueString), "41"), (announced, servo.ValueString));

            // After the write every row drops its "*" marker. Reading CV370 back through the
            // command station with CV31=8 and CV32=0 then gives the 41 set above.
            await Run(page.ToolbarItemWriteCvs);
            await Until(() => vm.Items.All(row => row.ValueOld == string.Empty));
            var decoder = project.DecoderInternal.Decoder;
            Assert.Equal((byte)41, await decoder.Car.CommandStation.ReadConfigurationVariable(decoder, 8, 0, 370));
            Assert.True(project.StoreChangesState);
        }

        /// <summary>
        /// Opens the "cv" group of the object's menu at the page given, or at the group's first.
        /// </summary>
        private static Task<MasterViewModel> Open(object currentObject, Type page)
        {
            // This is built on the main thread. Single throws if the object's menu has no "cv"
            // group, has more than one, or has no single entry for the page asked for.
            return OnMain(() =>
            {
                var item = PriteDor.Models.Menu.Groups(currentObject).Single(group => group.Main == "cv");
                if (page != null)
                    item = PriteDor.Models.Menu.For(currentObject).Single(entry => entry.Page == page).ToLeftMenuItem(currentObject);
                return new MasterViewModel(currentObject, "cv", item);
            });
        }

        private static Task<bool> Appear(Page page)
        {
            // This raises the appearing event that navigation would raise. It returns true only
            // because OnMain takes a function that returns a value.
            return OnMain(() => { ((IPageController)page).SendAppearing(); return true; });
        }

        /// <summary>
        /// The rows as "CV=value", "*" marking a value not written yet.
        /// </summary>
        private static string Rows(ConfigurationVariablesViewModel vm)
        {
            // ValueOld is either "*" or empty, so a row with Index 3, Value 12 and a pending write
            // reads "3=12*".
            return string.Join(" ", vm.Items.Select(row => $"{row.Index}={row.Value}{row.ValueOld}"));
        }

        /// <summary>
        /// Sets the inputs and runs the command on the main thread, as a tap does.
        /// </summary>
        private static Task<bool> Run(ICommand command, params Action[] inputs)
        {
            // The call returns once Execute returns. Callers wait with Until for whatever the
            // command goes on to do after that.
            return OnMain(() =>
            {
                foreach (var input in inputs)
                    input();
                command.Execute(null);
                return true;
            });
        }

        private static Task<bool> Run(ToolbarItem item)
        {
            // Activate fires the item as a tap would, running its command and Clicked handlers.
            return OnMain(() => { ((IMenuItemController)item).Activate(); return true; });
        }
    }
}
