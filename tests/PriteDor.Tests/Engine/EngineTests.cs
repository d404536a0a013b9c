/*
 * Drives the engine, brake, analog, Intellimatic and measure-car pages against a
 * SmartProgrammerDevice that runs in the test process. The device is reached through a
 * SolderaSmartProgrammer station. Each test reads the results straight from the device's decoder
 * through Cv, so the assertions do not depend on the app's own cache. InitializeAsync connects and
 * sets an XP 5.1 decoder, with automatic read and write, as MasterViewModel.OpenObject, which the
 * pages built without arguments use. DisposeAsync disconnects, stops the device and restores the
 * program-data folder. The "ProgramData" collection keeps these tests from running in parallel
 * with the others that change the global ProgramDataPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Models.Cars;
using BrilaTor.Models.Cars.SolderaMeasureCar;
using Devices.MeasureCar;
using Devices.SmartProgrammer;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using PriteDor.Views.AnalogConfiguration;
using PriteDor.Views.Engine;
using PriteDor.Views.Intellimatic;
using PriteDor.Views.SolderaSmartMeasureCar;
using PriteDor.WPF.DependencyImplementation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using static PriteDor.Tests.Ui;
using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

namespace PriteDor.Tests.Engine
{
    /// <summary>
    /// The engine, analog, Intellimatic and measure-car pages, for the decoder on the SmartProgrammer
    /// stand-in (an XP 5.1) and for a project, built as the menu builds them.
    /// </summary>
    [Collection("ProgramData")]
    public class EngineTests : IAsyncLifetime
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own started device and
        /// its own folder.
        /// </summary>
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read at construction, before InitializeAsync replaces it, so DisposeAsync can put the
        /// former path back.
        /// </summary>
        private readonly string formerFolder = BrilaTor.Models.App.ProgramDataPath;
        private Station station;
        private SolderaSmartDecoderXP5_1 decoder;

        public async Task InitializeAsync()
        {
            // Must come before any page or Xamarin.Forms view is created.
            Forms.Init();
            BrilaTor.Models.App.ProgramDataPath = folder;
            station = new Station(device.Address);
            Assert.True(await station.Connect());
            // The outer SolderaSmartDecoderXP5_1 wraps the library decoder of the same name, which
            // sits on locomotive address 3.
            decoder = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new Locomotive(station, "3", null), null));
            decoder.Decoder.AutomaticReadConfigurationVariable = true;
            decoder.Decoder.AutomaticWriteConfigurationVariable = true;
            // Pages opened without an argument take their decoder from OpenObject, so this must be
            // set before any Show.
            MasterViewModel.OpenObject = decoder;
        }

        public async Task DisposeAsync()
        {
            await station.Disconnect();
            device.Stop();
            BrilaTor.Models.App.ProgramDataPath = formerFolder;
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public async Task SpeedCurveShowsWritesRefusesAndResetsTheDecodersCvs()
        {
            // CV2 is preset to 7 on the device, so the first entry can only show 7 if the page
            // really read it.
            device.Decoder.Set(2, 7);
            var page = await Show(() => new SpeedSettingsPage());
            var entries = Views<Entry>(page);
            // Opening the page put the device on the programming track to read the CVs.
            Assert.Equal(SmartProgrammerDevice.ModeProgTrack, device.Mode);
            Assert.Equal(new[] { "7", "128", "255" }, entries.Take(3).Select(entry => entry.Text));

            // Typing into the entry writes straight to CV2, because automatic write is on.
            await OnMain(() => entries[0].Text = "9");
            Assert.Equal(9, Cv(2));
            // Beyond a CV's byte the value is refused: the decoder keeps 9.
            await OnMain(() => entries[0].Text = "300");
            Assert.Equal(9, Cv(2));
            Assert.Equal("9", entries[0].Text);
            Assert.Equal(9, decoder.EngineVoltageMinimum);

            // Reset writes the defaults to all four CVs: CV2 1, CV6 21, CV5 63, CV67 9. The entry
            // follows with 1.
            await OnMain(() => Click(page.ToolbarItemReset));
            Assert.Equal(new[] { 1, 21, 63, 9 }, new[] { Cv(2), Cv(6), Cv(5), Cv(67) });
            Assert.Equal("1", entries[0].Text);
        }

        [Fact]
        public async Task EngineAndDccSettingsLieInTheNmraCvs()
        {
            await OnMain(() => station.PowerMode = 3);
            // CV29 keeps its other bits: 28 speed steps and analog stay on.
            decoder.IsEngineDirectionToggled = true;
            // Setting the direction bit (bit 0) on top of the 28-step and analog bits gives 0x07.
            Assert.Equal(0x07, Cv(29));
            Assert.True(decoder.IsSpeedSteps28Enabled);
            decoder.LongDccAddress = 1234;
            // The same conversion as ConvertLongAddress: 1234 becomes CV17 0xC4 and CV18 0xD2.
            Assert.Equal((0xC4, 0xD2), (Cv(17), Cv(18)));
            decoder.HasLongDccAddress = true;
            // Only once the long address is switched on does the device's decoder answer to 1234.
            Assert.Equal(1234, device.Decoder.Address);
            // A new decoder for locomotive "1234", with automatic read on, gets 1234 back from
            // CV17 and CV18.
            Assert.Equal(1234, new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new Locomotive(station, "1234", null), null)) { Decoder = { AutomaticReadConfigurationVariable = true } }.LongDccAddress);
        }

        [Fact]
        public async Task BrakePageEditsTheBrakesAndDrivesTheLocoAtTheSliderSpeed()
        {
            var page = await Show(() => new BrakeControlPage());
            // Moving the slider switches the device to rail operation and drives address 3 at step
            // 40. Until polls for this because the command arrives later.
            await OnMain(() => page.FindByName<Slider>("SliderCurrentCarSpeed").Value = 40);
            Assert.Equal(SmartProgrammerDevice.ModeRailOperation, device.Mode);
            await Until(() => device.Driven.TryGetValue(3, out var driven) && driven.Step == 40);
            // A speed set elsewhere moves the slider.
            await OnMain(() => ((Locomotive)decoder.Decoder.Car).Speed = new Speed(12));
            Assert.Equal(12, page.FindByName<Slider>("SliderCurrentCarSpeed").Value);

            // After finds the Switch that directly follows the label with this text.
            var constantBrakingDistance = After<Switch>(page, "Constant braking distance");
            await OnMain(() => constantBrakingDistance.IsToggled = true);
            Assert.True(decoder.IsConstantBrakingDistanceEnabled);
            // Reset also turns constant braking distance off again.
            await OnMain(() => Click(page.ToolbarItemReset));
            Assert.False(decoder.IsConstantBrakingDistanceEnabled);
        }

        [Fact]
        public async Task AnalogVoltageOfAProjectIsKeptInTheProjectAndResetAlone()
        {
            var project = await NewProject();
            var page = await Show(() => new AnalogVoltagePage(project));
            var entries = Views<Entry>(page);
            // The page has six controls in total, entries and switches together.
            Assert.Equal(6, entries.Count + Views<Switch>(page).Count);
            // Shown, the project is unchanged.
            Assert.True(project.FileSaveState);
            // Set outside the page, so the test can show later that Reset leaves it alone.
            project.UseMotorControlTheoryAnalogNoSpeedCheck = true;

            // The third entry is the DC maximum voltage. It goes into both the project and its
            // file settings, and marks the project unsaved.
            await OnMain(() => entries[2].Text = "12");
            Assert.Equal(12, project.DirectCurrentMaximumVoltage);
            Assert.Equal(12, (int)project.File.Settings[nameof(project.DirectCurrentMaximumVoltage)]);
            Assert.False(project.FileSaveState);

            // The reset command is run directly, without going through a toolbar click.
            await OnMain(() => { page.ToolbarItemReset.Command.Execute(null); return true; });
            Assert.Equal(0, project.DirectCurrentMaximumVoltage);
            Assert.Equal("0", entries[2].Text);
            // The analog load regulation's flags belong to its own page.
            Assert.True(project.UseMotorControlTheoryAnalogNoSpeedCheck);
        }

        [Fact]
        public async Task IntellimaticProgramLinesGoToTheProjectAndItsDecodersCvs()
        {
            var project = await NewProject();
            // IsPlatformEnabled is set so that PushAsync works without a renderer.
            var navigation = await OnMain(() => new NavigationPage(new ContentPage()) { IsPlatformEnabled = true });
            var general = await Show(() => new IntellimaticGeneralPage(project));
            // OnMain gives back the push task, so a second await is needed for the navigation
            // itself to finish.
            await await OnMain(() => navigation.PushAsync(general));
            var programs = Views<ListView>(general).Single();
            Assert.Equal(new[] { "Program 1", "Program 2", "Program 3", "Program 4" }, general.ViewModel.Programs.Select(program => program.Title));

            // Selecting the second program pushes its ProgramPage, which Until waits for.
            await OnMain(() => programs.SelectedItem = general.ViewModel.Programs[1]);
            await Until(() => navigation.CurrentPage is ProgramPage);
            var programPage = (ProgramPage)navigation.CurrentPage;
            var lines = Views<ListView>(programPage).Single();
            await OnMain(() => lines.SelectedItem = programPage.ViewModel.Lines[2]);
            await OnMain(() => Views<Entry>(programPage).Single().Text = "77");
            Assert.Equal("Line 3: 77", programPage.ViewModel.Lines[2].Title);
            Assert.Equal((byte?)77, project.DecoderInternal.Decoder.GetConfigurationVariable(12, 0, 267, BrilaTor.Enums.eConfigurationVariableType.Byte).Value);

            var reopened = new ProjectFile(BrilaTor.Files.LocomotiveProgrammingFile.LoadFromStream(new MemoryStream(project.File.Save())));
            Assert.Equal(77, reopened.GetIntellimaticPrograms()[1].Lines[2].Value);
            Assert.Equal(0, reopened.GetIntellimaticPrograms()[1].Lines[1].Value);
        }

        [Fact]
        public async Task CurrentDataShowsTheMeasureCarsChangingDistance()
        {
            // The 200 passed in here is the value the fourth label has to show.
            using (var measureCarDevice = new MeasureCarDevice(200))
            {
                var car = await Connect(measureCarDevice);
                var page = await Show(() => new CurrentDataPage(new global::PriteDor.Models.Implementions.SolderaSmartMeasureCar(car)));
                var labels = Views<Label>(page);
                // Waits for a distance above 0, then for a larger one, which proves the label
                // keeps following the car.
                await Until(() => labels[1].Text != null && uint.Parse(labels[1].Text) > 0);
                uint first = uint.Parse(labels[1].Text);
                await Until(() => uint.Parse(labels[1].Text) > first);
                Assert.Equal("200", labels[3].Text);
                // Disconnects before the using block disposes the device.
                await car.Connection.Disconnect();
            }
        }

        /// <summary>
        /// The search as the page runs it, with its waits a hundred times shorter: the loco starts at
        /// CV2 4 (level 4, the stand-in's least), tops out near 100 km/h * 1.1 and is measured in
        /// the middle at 60 % of that.
        /// </summary>
        [Fact]
        public async Task CalibrationSearchesStartTopAndMiddleSpeedWithTheMeasureCar()
        {
            // The car's speed comes from the decoder speed on the programmer device, so the
            // calibration measures the speed it sets itself.
            using (var measureCarDevice = new MeasureCarDevice(0, 5) { SpeedSource = () => device.DecoderSpeed })
            {
                BrilaTor.Models.App.SetSetting("MeasureCarSerialPort", measureCarDevice.PortName);
                DependencyService.RegisterSingleton<IMeasureCarConnectionHandler>(new HeadlessStart.SerialMeasureCarDiscover());
                // Cuts every wait on the page to a hundredth. The finally block puts Thread.Sleep
                // back, so other tests are not affected.
                CalibrateWithMeasureCarPage.Sleep = ms => Thread.Sleep(ms / 100);
                // As a decoder opened from the throttle with the default setting: CVs wait to be stored.
                decoder.Decoder.AutomaticWriteConfigurationVariable = false;
                try
                {
                    var page = await Show(() => new CalibrateWithMeasureCarPage());
                    await Until(() => page.ViewModel.HasSmartMeasureCars);
                    // The picker has two entries, and the second is chosen before the connect
                    // button is pressed.
                    Assert.Equal(2, Views<Picker>(page).Single().Items.Count);
                    await OnMain(() => Views<Picker>(page).Single().SelectedIndex = 1);
                    await OnMain(() => { ((IButtonController)Views<Button>(page).Single()).SendClicked(); return true; });
                    var toolbar = ToolbarItemsViewModel.GetInstance().ToolbarItems;
                    Assert.Contains(page.ToolbarItemStart, toolbar);

                    // A top speed that is no whole number is refused before a run.
                    string alert = null;
                    // The alert title is captured through MessagingCenter, which is how page
                    // alerts are signalled.
                    MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (sender, args) => alert = args.Title);
                    await OnMain(() => page.IsPlatformEnabled = true);
                    page.ViewModel.EntrySpeedMax = "";
                    await OnMain(() => Click(page.ToolbarItemStart));
                    MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
                    Assert.Equal("Top speed", alert);
                    // No Stop item in the toolbar means the refused start never began a run.
                    Assert.DoesNotContain(page.ToolbarItemStop, toolbar);
                    page.ViewModel.EntrySpeedMax = "100";

                    // The log is written on the main thread only.
                    bool offMain = false;
                    // Records whether any EditorLog change is raised while a main-thread invoke is
                    // still needed, meaning it came from another thread.
                    page.ViewModel.PropertyChanged += (sender, e) => offMain |= e.PropertyName == nameof(page.ViewModel.EditorLog) && Device.IsInvokeRequired;
                    await OnMain(() => Click(page.ToolbarItemStart));
                    // The full run gets a longer wait than the default.
                    await Until(() => page.ViewModel.EditorLog.Contains("Fertig"), 120);
                    Assert.False(offMain);
                    var log = page.ViewModel.EditorLog;
                    Assert.Contains("Keine Bewegung", log);
                    Assert.InRange(Cv(2), 4, 5);
                    Assert.InRange(Cv(5), 35, 36);
                    // CV6 lies strictly between the start and top speeds. CV80 is always four
                    // times CV6, for example CV6 20 gives CV80 80.
                    Assert.InRange(Cv(6), Cv(2) + 1, Cv(5) - 1);
                    Assert.Equal(Cv(6) * 4, Cv(80));
                    Assert.Equal((Cv(2), 255), (Cv(67), Cv(94)));
                    Assert.True(decoder.ConstantBrakingDistanceMaxSpeedDistance > 0);
                    Assert.Equal(SmartProgrammerDevice.ModeOff, device.Mode);
                    await Until(() => toolbar.Contains(page.ToolbarItemStart));
                    // Automatic write is back at the false that was set before the run.
                    Assert.False(decoder.Decoder.AutomaticWriteConfigurationVariable);

                    // Connect again during a run offers Start again, which starts no second run;
                    // leaving the page ends the run, and Start does not come back elsewhere.
                    await OnMain(() => Click(page.ToolbarItemStart));
                    // Pressing connect during a run brings Start back. The second Start must not
                    // begin another run.
                    await OnMain(() => { ((IButtonController)Views<Button>(page).Single()).SendClicked(); return true; });
                    await OnMain(() => Click(page.ToolbarItemStart));
                    // Sending Disappearing stands for leaving the page, which cancels the run.
                    await OnMain(() => { ((IPageController)page).SendDisappearing(); return true; });
                    await Until(() => page.ViewModel.EditorLog.Contains("Abbruch"));
                    // Exactly two runs logged their minimum speed, the finished one and the
                    // cancelled one, so the extra Start added none.
                    Assert.Equal(2, page.ViewModel.EditorLog.Split("Mindestgeschwindigkeit").Length - 1);
                    await Until(() => !decoder.Decoder.AutomaticWriteConfigurationVariable);
                    // Gives the cancelled run time to put Start back before checking that it does
                    // not come back.
                    await Task.Delay(300);
                    Assert.DoesNotContain(page.ToolbarItemStart, toolbar);
                    Assert.Equal(SmartProgrammerDevice.ModeOff, device.Mode);
                    await page.ViewModel.SmartMeasureCar.Connection.Disconnect();
                }
                finally
                {
                    CalibrateWithMeasureCarPage.Sleep = Thread.Sleep;
                }
            }
        }

        /// <summary>
        /// A project for a SmartDecoder 4.1, whose decoder class the product database's row gives.
        /// </summary>
        private static async Task<ProjectFile> NewProject()
        {
            // The product database row is what names the decoder class for this project's decoder.
            await BrilaTor.Models.App.Database.InsertAsync(new BrilaTor.Models.DataStore.DecoderModel { Manufacturer = "A2000000", Model = "380C3C29", Class = "IntelliDrive2", Socket = "652" });
            return new ProjectFile(new BrilaTor.Files.LocomotiveProgrammingFile { DecoderType = eDecoderModel.SolderaSmartDecoder4_1, ConnectorPlug = eConnectorPlug._8_Pin_Quick_Dismantling });
        }

        private static async Task<SmartMeasureCar> Connect(MeasureCarDevice measureCarDevice)
        {
            // TrySetResult keeps a second found event from throwing. The handler is removed once
            // the first car is found.
            var found = new TaskCompletionSource<SmartMeasureCar>();
            EventHandler<SmartMeasureCarFoundEventArgs> onFound = (sender, e) => found.TrySetResult(e.MeasureCar);
            SmartMeasureCar.SmartMeasureCarFound += onFound;
            SmartMeasureCar.GetInstance(new SolderaSmartMeasureCarConnectionSerial(measureCarDevice.PortName));
            // Fails if no car is found within 10 seconds, instead of hanging the test.
            Assert.Same(found.Task, await Task.WhenAny(found.Task, Task.Delay(10000)));
            SmartMeasureCar.SmartMeasureCarFound -= onFound;
            return found.Task.Result;
        }

        private int Cv(int cv)
        {
            // Returns -1 when the device's decoder cannot read the CV, so a comparison fails
            // instead of throwing.
            return device.Decoder.TryRead(cv, out byte value) ? value : -1;
        }

        /// <summary>
        /// Builds the page on the main thread and sends Appearing, so it loads its data as it would
        /// after navigation.
        /// </summary>
        private static async Task<T> Show<T>(Func<T> create) where T : Page
        {
            return await OnMain(() =>
            {
                var page = create();
                ((IPageController)page).SendAppearing();
                return page;
            });
        }

        /// <summary>
        /// The view that follows the label with this text.
        /// </summary>
        private static T After<T>(Element root, string label) where T : View
        {
            // Throws unless exactly one label has this text in the layout and the next child is a
            // T.
            var children = ((Layout<View>)Views<Label>(root).Single(view => view.Text == label).Parent).Children;
            return (T)children[children.IndexOf(children.Single(view => view is Label other && other.Text == label)) + 1];
        }
    }
}
