/*
 * Checks the equipment pages: blink generators and output settings for projects and for a decoder
 * on the track. The values have to reach the project file, as shown by Reopen, or the decoder's
 * paged CVs. The helpers used here (Project, Open, Choose, Shown, Set, Reopen, OnTrack, Click and
 * the rest) come from PagesFixture.
 */
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Models.DataStore;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels.Equipment;
using PriteDor.Views.Equipment;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;
using Library = BrilaTor.Models.Decoders.DecoderModels;

namespace PriteDor.Tests.Functions
{
    public class EquipmentPagesTests : PagesFixture
    {
        [Fact]
        public async Task ProjectKeepsABlinkGeneratorsTimesAndTheBlinkGeneratorOfAnOutput()
        {
            var project = Project(eDecoderModel.SolderaSmartDecoder4_1);
            // The pages' bindings hand back the values they show: nothing is written.
            var connector = await Open<ConnectorPage>(project);
            var general = await Open<EquipmentGeneralPage>(project);
            Assert.True(project.FileSaveState);
            var lists = Views<ListView>(general);
            Assert.Contains("AUX1", lists[0].ItemsSource.Cast<PriteDor.Interfaces.Project.IConnector>().Select(c => c.Name.ToString()));
            // The decoder has four extended blink generators.
            Assert.Equal(4, general.ViewModel.ExtendedBlinkGenerators.Count);

            // Choosing generator 1 opens its page, which Shown returns. Its first two entries are
            // the on and off times.
            await Choose<ExtendedBlinkGeneratorViewModel>(lists[1], g => g.Title == "Blink generator 1");
            var blink = await Shown<ExtendedBlinkGeneratorPage>();
            var times = Views<Entry>(blink);
            await Set(() => { times[0].Text = "12"; times[1].Text = "30"; });

            Assert.True(Views<Picker>(connector)[0].IsVisible);
            // Assigns AUX1 in the connector page's picker. The last entry then sets the index of
            // AUX1's blink generator to 1.
            await Set(() => Views<Picker>(connector)[0].SelectedIndex = connector.ViewModel.ConnectorNames.IndexOf("AUX1"));
            await Set(() => Views<Entry>(connector).Last().Text = "1");

            var opened = Reopen(project);
            Assert.Equal((12, 30), (opened.BlinkGenerator1OnTime, opened.BlinkGenerator1OffTime));
            // Only AUX1 gets generator 1. AUX2 keeps index 0.
            Assert.Equal(1, opened.GetConnectors().Single(c => c.Name == eConnectorPhysical.AUX1).ExtendedBlinkGeneratorIndex);
            Assert.Equal(0, opened.GetConnectors().Single(c => c.Name == eConnectorPhysical.AUX2).ExtendedBlinkGeneratorIndex);
        }

        [Fact]
        public void OutputsOfA41ProjectKeepTheirTypeEffectAndDimmingInTheDecodersCvsAndTheFile()
        {
            var project = Project(eDecoderModel.SolderaSmartDecoder4_1);
            var outputs = new ConnectorViewModel(project, eConnectorPhysical.AUX1);
            Assert.Equal(new[] { "Off", "Logic", "Coupling", "Light", "Steam" }, outputs.ConnectorTypes);
            Assert.Equal("Light", outputs.ConnectorType);
            // Light is the default. Changing the type, effect and dimming must show up in both the
            // CVs and the file.
            outputs.ConnectorType = "Steam";
            outputs.LightEffect = eConnectorEffect.RS_Flipflop_ZN;
            outputs.Dim1 = 128;
            Assert.Equal("Steam", outputs.ConnectorType);

            // AUX1, the third output, keeps type, effect and dimming in CV429, CV430 and CV432 of page 8.
            var decoder = project.DecoderInternal.Decoder;
            // Worked: Steam is stored as 7, RS_Flipflop_ZN as 1 and the dimming as 128, in CV429,
            // CV430 and CV432 of page 8.
            Assert.Equal(new byte?[] { 7, 1, 128 }, new ushort[] { 429, 430, 432 }.Select(cv => decoder.GetConfigurationVariable(8, 0, cv, eConfigurationVariableType.Byte).Value));
            var opened = Reopen(project).GetConnectors().Single(c => c.Name == eConnectorPhysical.AUX1);
            Assert.Equal((true, eConnectorEffect.RS_Flipflop_ZN, (byte)128), (opened.IsConnectorTypeSteam, opened.LightEffect, opened.Dim1));

            // The front light is a light or off; a logical output has no type.
            Assert.Equal(new[] { "Off", "Light" }, new ConnectorViewModel(project, eConnectorPhysical.AUX0_FRONT).ConnectorTypes);
            // ABV1 is picked by its index in the connector list, with Name left as None.
            Assert.Empty(new ConnectorViewModel(project, eConnectorPhysical.None) { ConnectorIndex = project.GetConnectors().ToList().FindIndex(c => c.Name == eConnectorLogical.ABV1) }.ConnectorTypes);
        }

        [Fact]
        public async Task DecoderBlinkGeneratorIsWrittenToItsCvsAndResetBringsBackTheTimesShown()
        {
            // CV267 on page 8, bank 0 is preset to 5 on the device, so the page can only show 5 by
            // reading it.
            device.Decoder.SetPaged(8, 0, 267, 5);
            var decoder = OnTrack(locomotive => new SolderaSmartDecoderXP5_1(new Library.SolderaSmartDecoderXP5_1(locomotive, Xp51)), false);
            var general = await Open<EquipmentGeneralPage>(decoder);
            // A decoder on the track, with no project, lists no connectors.
            Assert.Empty(general.ViewModel.Connectors);
            await Choose<ExtendedBlinkGeneratorViewModel>(Views<ListView>(general)[1], g => g.Title == "Blink generator 2");
            var blink = await Shown<ExtendedBlinkGeneratorPage>();
            var times = Views<Entry>(blink);
            // Generator 2's on time is read from CV267.
            Assert.Equal("5", times[0].Text);

            await Set(() => { times[0].Text = "25"; times[1].Text = "40"; });
            // Reset brings back the times shown when the page opened: 5 and 0.
            await Click("Reset");
            Assert.Equal(("5", "0"), (times[0].Text, times[1].Text));
            await Set(() => { times[0].Text = "25"; times[1].Text = "40"; });
            // With automatic write off, the edits wait to be stored, so StoreChangesState is
            // false.
            Assert.False(decoder.StoreChangesState);
            await decoder.OnStoreChangesCommand();
            // Storing writes the on time 25 to CV267 and the off time 40 to CV266, both on page 8.
            Assert.Equal(((byte?)25, (byte?)40), (Paged(8, 0, 267), Paged(8, 0, 266)));
            await Disappear(blink);
            // Once the blink page disappears, its Reset item is gone from the toolbar.
            Assert.Null(Toolbar("Reset"));
        }
    }
}
