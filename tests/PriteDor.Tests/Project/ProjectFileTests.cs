/*
 * Checks that a ProjectFile loaded with settings, a function key, a mapping and a sound file
 * survives OnFileSaveCommand and LoadFromStream. The result is checked both through the project's
 * own properties and through the CVs of the decoder object the opened project builds. Each
 * instance moves the program-data path to a fresh folder and restores it in Dispose. Saving goes
 * through the IFileAccess service, here SavedFile, which keeps the bytes in a static field for the
 * test to reopen.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Interfaces;
using BrilaTor.Models;
using BrilaTor.Models.DataStore;
using PriteDor.Interfaces.Project;
using PriteDor.Models.Implementions;
using Xamarin.Forms;
using Xunit;

namespace PriteDor.Tests.Project
{
    using App = BrilaTor.Models.App;

    /// <summary>
    /// A project saved to bytes and opened again, in a program-data folder of its own (the
    /// decoder model search reads the product database there).
    /// </summary>
    [Collection("ProgramData")]
    public class ProjectFileTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read during field initialization, before the constructor replaces the path.
        /// </summary>
        private readonly string formerFolder = App.ProgramDataPath;

        public ProjectFileTests()
        {
            App.ProgramDataPath = folder;
        }

        public void Dispose()
        {
            App.ProgramDataPath = formerFolder;
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The platform's save dialog, answered with the data kept.
        /// </summary>
        private class SavedFile : IFileAccess
        {
            /// <summary>
            /// Static because DependencyService creates the instance; the test reads the bytes from
            /// here.
            /// </summary>
            public static byte[] Data;

            public bool HasFileAccess => true;

            public Task<bool> SaveDataToFile(FilePickerOptions options, byte[] data, string name = null)
            {
                Data = data;
                // Reports success only for ProjectFileOpen and the name "BR 01", which is the
                // RailComLocomotiveName the test gives the project.
                return Task.FromResult(options == FilePickerOptions.ProjectFileOpen && name == "BR 01");
            }

            public Task<byte[]> OpenFileAndGetData(FilePickerOptions options) => throw new NotSupportedException();

            public Task<Stream> OpenFileAndGetStream(FilePickerOptions options) => throw new NotSupportedException();
        }

        [Fact]
        public async Task SettingsKeysAndMappingsSurviveSaveAndOpenAndReachTheDecoder()
        {
            // An XP5_1 row with sound is placed in this folder's database for the decoder model
            // search.
            await App.Database.InsertAsync(new DecoderModel { Manufacturer = "A2000000", Model = "380C3C29", Class = "XP5_1", Socket = "652", HasFeatureSolderaSound = true });
            var project = new ProjectFile(new LocomotiveProgrammingFile { DecoderType = eDecoderModel.SolderaSmartDecoderXP5_1, ConnectorPlug = eConnectorPlug._8_Pin_Quick_Dismantling });
            project.ShortDccAddress = 5;
            project.IsAbcEnabled = true;
            project.Servo1PositionA = 40;
            // Connector state off and RailCom consumption on, so the two flags must land on
            // different bits of CV367, checked after reopening.
            project.IsServo1ValueByConnectorStateEnabled = false;
            project.IsServo1ValueByRailComConsumptionEnabled = true;
            project.RailComLocomotiveName = "BR 01";
            project.SmokeUnitConnector = eConnectorPhysical.AUX3;
            // AddFunctionKey returns an interface, so the cast is needed to set Name and
            // IsFunctionMoment.
            var horn = (ProjectFile.ProjectFunctionKey)project.AddFunctionKey(4);
            horn.Name = "Horn";
            horn.IsFunctionMoment = true;
            project.FunctionKeyForSoundFader = horn;
            var mapping = project.AddFunctionMapping();
            mapping.Ons.Add(horn);
            mapping.OutsPhysical.Add(eConnectorPhysical.AUX1);
            // Saved as Backward, the direction reads back as AnyRuckwarts after reopening.
            mapping.Direction = eDirections.Backward;
            project.AddSoundfile(2).Data = new byte[] { 1, 2, 3 };

            Assert.False(project.FileSaveState);
            // Forms.Init comes before registering the service that the save resolves.
            Forms.Init();
            DependencyService.Register<IFileAccess, SavedFile>();
            await project.OnFileSaveCommand();
            Assert.True(project.FileSaveState);

            var opened = new ProjectFile(LocomotiveProgrammingFile.LoadFromStream(new MemoryStream(SavedFile.Data)));

            Assert.True(opened.FileSaveState);
            Assert.IsType<SolderaSmartDecoderXP5_1>(opened.DecoderInternal);
            var decoder = opened.DecoderInternal.Decoder;
            Assert.Equal(5, opened.ShortDccAddress);
            Assert.True(opened.IsAbcEnabled);
            Assert.Equal(40, opened.Servo1PositionA);
            // The servo position appears in the opened decoder as 40 in CV370, read with the
            // arguments 8 and 0.
            Assert.Equal((byte)40, decoder.GetConfigurationVariable(8, 0, 370, eConfigurationVariableType.Byte).Value);
            Assert.Equal((byte)1, decoder.GetConfigurationVariable(8, 0, 259, eConfigurationVariableType.Bit5).Value);
            // The RailCom flag lands on its own bit, not on the connector-state one.
            Assert.Equal((byte)1, decoder.GetConfigurationVariable(8, 0, 367, eConfigurationVariableType.Bit4).Value);
            Assert.Equal((byte)0, decoder.GetConfigurationVariable(8, 0, 367, eConfigurationVariableType.Bit2).Value);
            Assert.Equal("BR 01", opened.RailComLocomotiveName);
            Assert.Equal(eConnectorPhysical.AUX3, opened.SmokeUnitConnector);
            Assert.Equal(4, opened.FunctionKeyForSoundFader.Number);
            var key = opened.GetFunctionKeys().Single(k => k.Number == 4);
            Assert.Equal("Horn", key.Name);
            Assert.True(key.IsFunctionMoment);
            var openedMapping = opened.GetFunctionMappings().Single();
            // Assert.Same requires the mapping to point at the very key object the project holds,
            // not a copy.
            Assert.Same(key, openedMapping.Ons.Single());
            Assert.Equal(eConnectorPhysical.AUX1, openedMapping.OutsPhysical.Single());
            Assert.Equal(eDirections.AnyRuckwarts, openedMapping.Direction);
            Assert.Equal(new byte[] { 1, 2, 3 }, opened.GetSoundfiles().Single().Data);
            // The decoder object exposes the same key name through IFunctionKeys.
            Assert.Equal("Horn", ((IFunctionKeys)opened.DecoderInternal).GetFunctionKey(4).Name);

            // Bytes that are not a project make LoadFromStream return null rather than throw.
            Assert.Null(LocomotiveProgrammingFile.LoadFromStream(new MemoryStream(Encoding.UTF8.GetBytes("no project"))));
        }
    }
}
