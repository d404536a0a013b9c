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
            Assert.Equal(4, general.ViewModel.ExtendedBlinkGenerators.Count);

            await Choose<ExtendedBlinkGeneratorViewModel>(lists[1], g => g.Title == "Blink generator 1");
            var blink = await Shown<ExtendedBlinkGeneratorPage>();
            var times = Views<Entry>(blink);
            await Set(() => { times[0].Text = "12"; times[1].Text = "30"; });

            Assert.True(Views<Picker>(connector)[0].IsVisible);
            await Set(() => Views<Picker>(connector)[0].SelectedIndex = connector.ViewModel.ConnectorNames.IndexOf("AUX1"));
            await Set(() => Views<Entry>(connector).Last().Text = "1");

            var opened = Reopen(project);
            Assert.Equal((12, 30), (opened.BlinkGenerator1OnTime, opened.BlinkGenerator1OffTime));
            Assert.Equal(1, opened.GetConnectors().Single(c => c.Name == eConnectorPhysical.AUX1).ExtendedBlinkGeneratorIndex);
            Assert.Equal(0, opened.GetConnectors().Single(c => c.Name == eConnectorPhysical.AUX2).ExtendedBlinkGeneratorIndex);
        }

        [Fact]
        public async Task DecoderBlinkGeneratorIsWrittenToItsCvsAndResetBringsBackTheTimesShown()
        {
            device.Decoder.SetPaged(8, 0, 267, 5);
            var decoder = OnTrack(locomotive => new SolderaSmartDecoderXP5_1(new Library.SolderaSmartDecoderXP5_1(locomotive, Xp51)), false);
            var general = await Open<EquipmentGeneralPage>(decoder);
            Assert.Empty(general.ViewModel.Connectors);
            await Choose<ExtendedBlinkGeneratorViewModel>(Views<ListView>(general)[1], g => g.Title == "Blink generator 2");
            var blink = await Shown<ExtendedBlinkGeneratorPage>();
            var times = Views<Entry>(blink);
            Assert.Equal("5", times[0].Text);

            await Set(() => { times[0].Text = "25"; times[1].Text = "40"; });
            await Click("Reset");
            Assert.Equal(("5", "0"), (times[0].Text, times[1].Text));
            await Set(() => { times[0].Text = "25"; times[1].Text = "40"; });
            Assert.False(decoder.StoreChangesState);
            await decoder.OnStoreChangesCommand();
            Assert.Equal(((byte?)25, (byte?)40), (Paged(8, 0, 267), Paged(8, 0, 266)));
            await Disappear(blink);
            Assert.Null(Toolbar("Reset"));
        }
    }
}
