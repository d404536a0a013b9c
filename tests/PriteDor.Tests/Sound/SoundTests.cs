/*
 * Drives the sound pages and view models of a project and of a decoder reached through a
 * SmartProgrammer device, on headless Xamarin.Forms. InitializeAsync registers the console
 * recorder and the recording Playback class, moves program data to a new folder, fills the product
 * database from a local server, and connects a station on the programming track; DisposeAsync
 * undoes this in reverse order. Audio files are chosen or recorded by queueing their paths in
 * Console.In with Type, so each command that reads input must run after its path is queued.
 * Playback.Played collects every playback for the assertions, and tests clear it before they play.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;
using BrilaTor.Models.DataStore;
using Devices.SmartProgrammer;
using PriteDor.Interfaces.Common;
using PriteDor.Interfaces.Project;
using Menu = PriteDor.Models.Menu;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Sound;
using PriteDor.Views.Sound;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;
using Library = BrilaTor.Models.Decoders.DecoderModels;
using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

namespace PriteDor.Tests.Sound
{
    /// <summary>
    /// The sound pages for a SmartDecoder 4.1 Sound project and for decoders on the SmartProgrammer
    /// stand-in; audio comes through the headless start's console replacement, from WAV files.
    /// </summary>
    [Collection("ProgramData")]
    public class SoundTests : IAsyncLifetime
    {
        private readonly ProductServer.Server server = new ProductServer.Server();
        /// <summary>
        /// Started during construction, so its address is ready when InitializeAsync connects the
        /// station.
        /// </summary>
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string formerFolder = BrilaTor.Models.App.ProgramDataPath;
        /// <summary>
        /// Type replaces Console.In; DisposeAsync restores this reader.
        /// </summary>
        private readonly TextReader formerInput = Console.In;
        private Station station;

        public async Task InitializeAsync()
        {
            Forms.Init();
            DependencyService.Register<BrilaTor.Interfaces.IAudioRecording, HeadlessStart.ConsoleAudioRecording>();
            DependencyService.Register<IAudioPlayback, Playback>();
            BrilaTor.Models.App.ProgramDataPath = folder;
            server.Start();
            BrilaTor.Models.App.SetSetting("ProductServerAddress", server.Address);
            // The load-control test reads a decoder model and the template test loads products
            // from this database, so the update has to succeed here.
            Assert.True(await ProductDatabase.Update());
            station = new Station(device.Address);
            Assert.True(await station.Connect());
            // The station starts on the programming track; the slot-playing test checks that the
            // device is later switched to rail operation.
            station.Mode = eSolderaSmartProgrammerPowerMode.ProgTrack;
        }

        public async Task DisposeAsync()
        {
            Console.SetIn(formerInput);
            // The station disconnects before the device it talks to stops.
            await station.Disconnect();
            device.Stop();
            server.Stop();
            BrilaTor.Models.App.ProgramDataPath = formerFolder;
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Records what would be played instead of producing sound, so tests can compare names and
        /// samples.
        /// </summary>
        private class Playback : IAudioPlayback
        {
            /// <summary>
            /// Static because DependencyService creates the instances itself; the list is shared by
            /// all tests, so each clears it before playing.
            /// </summary>
            public static readonly List<(string Name, byte[] Samples)> Played = new List<(string, byte[])>();

            public Task Play(string name, byte[] samples, CancellationToken cancellationToken)
            {
                Played.Add((name, samples));
                return Task.CompletedTask;
            }
        }

        private static ProjectFile Project(LocomotiveProgrammingFile file = null)
        {
            // The default file is a 4.1 Sound decoder on the 6-pin plug; the IsType check makes
            // sure the file maps to the decoder class the sound pages expect.
            var project = new ProjectFile(file ?? new LocomotiveProgrammingFile { DecoderType = eDecoderModel.SolderaSmartDecoderMinimum_4_1_Sound, ConnectorPlug = eConnectorPlug._6_Pin_Quick_Dismantling });
            Assert.IsType<SolderaSmartDecoder4_1Sound>(project.DecoderInternal);
            return project;
        }

        private static ProjectFile SavedAndOpened(ProjectFile project)
        {
            // Saves the file to bytes and loads it again, so only what is persisted survives into
            // the returned project.
            return Project(LocomotiveProgrammingFile.LoadFromStream(new MemoryStream(project.File.Save())));
        }

        private T OnStation<T>(T decoder) where T : BaseDecoder
        {
            decoder.Decoder.AutomaticReadConfigurationVariable = true;
            // Returns the same decoder, so the call can wrap a constructor directly.
            return decoder;
        }

        private SolderaSmartDecoder4_1Sound SoundDecoder()
        {
            // Built in place rather than read from the database; HasFeatureSolderaSound true is
            // what gives the decoder its sound menu entries.
            var model = new DecoderModel { Manufacturer = "A2000000", Model = "24020A29", Class = "IntelliDrive2small", Socket = "651", HasFeatureSolderaSound = true };
            // Address "3" is the locomotive the device later reports as device.Driven[3].
            return OnStation(new SolderaSmartDecoder4_1Sound(new Library.SolderaSmartDecoder4_1Sound(new Locomotive(station, "3", null), model)));
        }

        /// <summary>
        /// A WAV file of the given format holding a ramp of 16-bit samples; the path, and its samples.
        /// </summary>
        private (string Path, byte[] Samples) Wave(string name, int rate = 22050, short channels = 1, int count = 2205)
        {
            // A ramp where sample i is i * 7 as a 16-bit value; on a little-endian machine sample
            // 2 becomes bytes 14, 0. With 2205 mono samples at 22050 Hz this is 0.1 s of sound.
            byte[] samples = Enumerable.Range(0, count).SelectMany(i => BitConverter.GetBytes((short)(i * 7))).ToArray();
            using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, name))))
            {
                // 36 + data length is the RIFF size: 4 for the WAVE tag, 8 + 16 for the format
                // chunk and 8 for the data chunk header.
                writer.Write("RIFF".ToCharArray()); writer.Write(36 + samples.Length); writer.Write("WAVEfmt ".ToCharArray());
                // PCM format 1, then the byte rate rate * 2 * channels (22050 * 2 * 1 = 44100 for
                // the default) and block align 2 * channels for 16-bit samples.
                writer.Write(16); writer.Write((short)1); writer.Write(channels); writer.Write(rate); writer.Write(rate * 2 * channels); writer.Write((short)(2 * channels)); writer.Write((short)16);
                writer.Write("data".ToCharArray()); writer.Write(samples.Length); writer.Write(samples);
            }
            return (Path.Combine(folder, name), samples);
        }

        private static void Type(params string[] lines)
        {
            // The trailing newline ends the last line too; each command that reads input takes one
            // line, so the lines are used in order.
            Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
        }

        [Fact]
        public async Task MenuOpensEachSoundPageForTheProjectAndTheSoundOnesForTheDecoder()
        {
            var project = Project();
            var entries = Menu.For(project).Where(entry => entry.Group == "sound").ToArray();
            // The project shows all eight sound pages.
            Assert.Equal(8, entries.Length);
            foreach (var entry in entries)
            {
                // Each page is built on the main thread as the page the master view model shows
                // for that menu item.
                var page = await OnMain(() => new MasterViewModel(project, "sound", entry.ToLeftMenuItem(project)).CurrentPage);
                Assert.IsType(entry.Page, page);
                Assert.IsAssignableFrom<BaseViewModel>(page.BindingContext);
            }
            var slots = (SoudslotPage)await OnMain(() => new MasterViewModel(project, "sound", entries[1].ToLeftMenuItem(project)).CurrentPage);
            Assert.Equal(32, slots.ViewModel.Soundslots.Count);
            // A slot title reads "Slot n: file (key)", with "-" where no file or key is set.
            Assert.Equal("Slot 1: - (-)", slots.ViewModel.Soundslots[0].Title);

            // The decoder has sound, but no random noise, pitch or load control.
            Assert.Equal(new[] { typeof(SoundGeneralPage), typeof(SoudslotPage), typeof(SoundfilesPage), typeof(CreateSoundslotFromMicrophonePage), typeof(CreateSoundslotFromTemplatePage) },
                Menu.For(SoundDecoder()).Where(entry => entry.Group == "sound").Select(entry => entry.Page));
        }

        [Fact]
        public async Task AnAudioFileReplacesASlotsSoundThatTheSavedProjectKeepsAndOtherFilesAreRefused()
        {
            var project = Project();
            // The view model takes its object from MasterViewModel.OpenObject, so that is set
            // before it is built.
            MasterViewModel.OpenObject = project;
            var vm = new SoundslotViewModel();
            // Index 2 in the list is slot 3.
            vm.SelectedSoundslot = vm.Soundslots[2];
            var horn = Wave("horn.wav");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not audio");
            Wave("stereo.wav", channels: 2);
            Wave("fast.wav", rate: 44100);
            // Four refused inputs, one for each command run below: a text file, a stereo file, a
            // 44100 Hz file and a path that does not exist.
            Type(Path.Combine(folder, "notes.txt"), Path.Combine(folder, "stereo.wav"), Path.Combine(folder, "fast.wav"), Path.Combine(folder, "missing.wav"));
            for (int i = 0; i < 4; i++)
            {
                await Run(vm.ReplaceSoundslotCommand);
            }
            // Waits until every queued line has been read, then gives the last command time to
            // finish before checking that nothing was added.
            await Until(() => Console.In.Peek() == -1);
            await Task.Delay(300);
            Assert.Empty(project.GetSoundfiles());

            Type(horn.Path);
            await Run(vm.ReplaceSoundslotCommand);
            // The import finishes asynchronously, so the test waits for the slot title to change.
            await Until(() => vm.SelectedSoundslot.Title == "Slot 3: horn.wav (-)");

            var opened = SavedAndOpened(project);
            MasterViewModel.OpenObject = opened;
            Assert.Equal("Slot 3: horn.wav (-)", new SoundslotViewModel().Soundslots[2].Title);
            // The file's slot table is keyed by slot number, so slot 3 (list index 2) is at key 3
            // and points to soundfile id 3.
            Assert.Equal(new byte[] { 3 }, opened.File.Soundslots[3].Soundfiles);
            var file = Assert.Single(opened.GetSoundfiles());
            // The stored data is the samples without the 44-byte WAV header, equal to what Wave
            // returned.
            Assert.Equal(horn.Samples, file.Data);
        }

        [Fact]
        public async Task SoundfilesPageListsTheFilesAndItsButtonPlaysOne()
        {
            var project = Project();
            // The soundfile gets id 4.
            var soundfile = project.AddSoundfile(4);
            soundfile.Name = "bell";
            soundfile.Data = new byte[] { 1, 2, 3, 4 };
            var page = await OnMain(() => new SoundfilesPage(project));
            await OnMain(() => { ((IPageController)page).SendAppearing(); return true; });
            var listed = Assert.Single(page.ViewModel.Files);
            Assert.Equal("bell", listed.Name);

            // A row as the list shows it: its button plays the file.
            var row = (ViewCell)((ListView)page.Content).ItemTemplate.CreateContent();
            // A cell from the list's item template, bound to the listed file, so its button's
            // command acts on that file.
            row.BindingContext = listed;
            Playback.Played.Clear();
            ((IButtonController)row.View.LogicalChildren.OfType<Button>().Single()).SendClicked();
            // Playback runs asynchronously, so the test waits for it.
            await Until(() => Playback.Played.Count == 1);
            Assert.Equal("bell", Playback.Played[0].Name);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, Playback.Played[0].Samples);
        }

        [Fact]
        public async Task ARecordingIsPlayedAndImportedIntoTheChosenSlot()
        {
            var project = Project();
            MasterViewModel.OpenObject = project;
            var page = await OnMain(() => new CreateSoundslotFromMicrophonePage());
            var vm = page.ViewModel;
            // The page selects its input device asynchronously; "Console" is the console recorder
            // registered in InitializeAsync.
            await Until(() => vm.SelectedDevice == "Console");
            var voice = Wave("voice.wav");
            // The path is queued before recording starts, because the console recorder reads the
            // next input line.
            Type(voice.Path);
            await Run(vm.RecordCommand);
            await Until(() => vm.HasRecording);
            // Once a recording exists, the page's Import item is among the shared toolbar items.
            Assert.Contains(page.ToolbarItemImport, ToolbarItemsViewModel.GetInstance().ToolbarItems);

            Playback.Played.Clear();
            await Run(vm.SoundPlayCommand);
            await Until(() => Playback.Played.Count == 1);
            Assert.Equal(voice.Samples, Playback.Played[0].Samples);
            vm.SelectedSoundslot = vm.Soundslots[4];
            await Run(vm.SoundImportCommand);
            // List index 4 is slot 5, and the import names the file "Recording".
            Assert.Equal("Slot 5: Recording (-)", vm.SelectedSoundslot.Title);
            // The imported soundfile takes the slot's number, 5, as its id.
            Assert.Equal(voice.Samples, project.GetSoundfiles().Single(soundfile => soundfile.Id == 5).Data);
            await OnMain(() => { ((IPageController)page).SendDisappearing(); return true; });
        }

        [Fact]
        public async Task ATemplateFromTheProductServerIsPlayedAndImported()
        {
            var project = Project();
            MasterViewModel.OpenObject = project;
            var vm = new CreateSoundslotFromTemplateViewModel();
            await vm.LoadProducts();
            // The server offers two templates, and loading them finishes asynchronously.
            await Until(() => vm.Templates.Count == 2);
            vm.SelectedTemplate = vm.Templates.Single(template => template.Title == "Bell");
            // Skipping the 44-byte WAV header (12 RIFF + 24 format + 8 data header) leaves the
            // samples that are played and imported.
            byte[] bell = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "ProductServerData", "SoundTemplates", "bell.wav")).Skip(44).ToArray();

            Playback.Played.Clear();
            await Run(vm.SoundPlayCommand);
            await Until(() => Playback.Played.Count == 1);
            Assert.Equal(bell, Playback.Played[0].Samples);
            vm.SelectedSoundslot = vm.Soundslots[0];
            await Run(vm.SoundImportCommand);
            // List index 0 is slot 1, titled with the template's name.
            await Until(() => vm.SelectedSoundslot.Title == "Slot 1: Bell (-)");
            Assert.Equal(bell, project.GetSoundfiles().Single().Data);
        }

        [Fact]
        public async Task PlayingASlotOnTheLocoPressesTheKeyThatItsMappingGives()
        {
            var decoder = SoundDecoder();
            decoder.IsComplexMappingEnabled = true;
            // With complex mapping on, this mapping turns on sound slot 2 (list index 1) when F5
            // is on; the store sends it to the device.
            var mapping = decoder.AddFunctionMapping();
            mapping.Ons.Add(decoder.GetFunctionKey(5));
            mapping.OutsSound.Add(decoder.GetSoundslots()[1]);
            await decoder.OnStoreChangesCommand();

            // A second decoder for the same address; the slot can show F5 only if the mapping was
            // stored.
            MasterViewModel.OpenObject = SoundDecoder();
            var vm = new SoundslotViewModel();
            Assert.Equal("Slot 2: - (F5)", vm.Soundslots[1].Title);
            // A slot that no key plays is not played.
            vm.SelectedSoundslot = vm.Soundslots[0];
            // Slot 1 has no key, so the device never starts driving address 3.
            vm.RunSoundOnLocomotiveCommand.Execute(null);
            Assert.False(device.Driven.ContainsKey(3));

            vm.SelectedSoundslot = vm.Soundslots[1];
            vm.RunSoundOnLocomotiveCommand.Execute(null);
            // Playing slot 2 presses F5 on address 3 in rail operation.
            await Until(() => device.Driven.TryGetValue(3, out var state) && state.Functions.Contains(5));
            Assert.Equal(SmartProgrammerDevice.ModeRailOperation, device.Mode);
            // The key is released afterwards, leaving no function on.
            await Until(() => device.Driven[3].Functions.Count == 0);
        }

        [Fact]
        public async Task SettingsPagesChangeTheProjectAndTheSavedProjectKeepsThem()
        {
            var project = Project();
            // This page takes the project directly; the others read MasterViewModel.OpenObject,
            // set just after.
            var general = await OnMain(() => new SoundGeneralPage(project));
            MasterViewModel.OpenObject = project;
            var noise = await OnMain(() => new RandomNoisePage());
            var part = await OnMain(() => new SoundslotPartPage());
            var loadControl = await OnMain(() => new SoundLoadControlPage());
            // What the entries' bindings give back while the pages are built changes nothing.
            Assert.True(project.FileSaveState);

            // As typed into the shown pages' entries and switches.
            await OnMain(() =>
            {
                foreach (var page in new Page[] { general, noise, part, loadControl })
                    ((IPageController)page).SendAppearing();
                // The indexes are the positions of entries and switches as Views returns them for
                // each page, so a change in a page's layout moves them.
                Views<Entry>(general)[0].Text = "20";
                Views<Switch>(general)[5].IsToggled = true;
                Views<Entry>(noise)[1].Text = "90";
                Views<Entry>(part)[3].Text = "70";
                Views<Switch>(loadControl)[0].IsToggled = true;
                Views<Entry>(loadControl)[0].Text = "12";
                return true;
            });
            // The edits leave the project with unsaved changes.
            Assert.False(project.FileSaveState);

            var opened = SavedAndOpened(project);
            // All six settings are compared at once after saving and reopening.
            Assert.Equal((20, true, 90, 70, true, 12), (opened.VolumeDefault, opened.IsSoundSettingCouplingEnabled, opened.SoundRandomizerMaximum, opened.SoundVolumeMaximum, opened.IsLoadControlEnabled, opened.LoadControlZeroOffsetSlow));
        }

        [Fact]
        public async Task LoadControlTestDriveDrivesTheLocoAndResetWritesTheFactoryValues()
        {
            // Read from the database filled in InitializeAsync.
            var model = await DecoderModel.GetDecoderModel("A2000000", "2A110C29");
            var decoder = OnStation(new SolderaSmartDecoderXP5_1(new Library.SolderaSmartDecoderXP5_1(new Locomotive(station, "3", null), model)));
            // With automatic writing on, changes go to the device, which lets the factory reset be
            // checked there below.
            decoder.Decoder.AutomaticWriteConfigurationVariable = true;
            decoder.LoadControlPeakLoadTime = 33;
            decoder.IsLoadControlEnabled = true;
            MasterViewModel.OpenObject = decoder;
            var vm = new SoundLoadControlViewModel { IsLoaded = true };
            // The view model shows the value set on the decoder.
            Assert.Equal(33, vm.LoadControlPeakLoadTime);

            vm.StartLoadControlTestDriveCommand.Execute(null);
            // The test drive drives address 3 up to speed step 64 and then back to step 0.
            await Until(() => device.Driven.TryGetValue(3, out var state) && state.Step == 64);
            await Until(() => device.Driven[3].Step == 0);

            vm.ResetLoadControlToFactorySettingsCommand.Execute(null);
            // Reads the peak load time back from the device's memory.
            Assert.True(device.Decoder.TryReadPaged(8, 0, 317, out byte peakLoadTime));
            // After the reset the value is 0 and load control is off.
            Assert.Equal((0, false), (peakLoadTime, decoder.IsLoadControlEnabled));
        }

        /// <summary>
        /// Runs the command on the main thread; the task ends when Execute returns, not when its
        /// asynchronous work does, so tests follow it with Until.
        /// </summary>
        private static Task<bool> Run(Command command)
        {
            return OnMain(() => { command.Execute(null); return true; });
        }
    }
}
