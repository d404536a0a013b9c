/*
 * Adds and deletes function mappings through the mapping pages and checks the result where it is
 * stored. On a decoder on the programming track the result is in its paged CVs; on a project it is
 * in the reopened file. Add walks the general page, the key page and the output page, then waits
 * for the general page again. Delete opens the mapping's detail page and presses its Delete
 * toolbar item. The last test covers refusals: no key chosen, and a simple mapping with no free
 * slot until the complex mapping is enabled.
 */
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Models.DataStore;
using PriteDor.Interfaces.Project;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels.FunctionMapping;
using PriteDor.Views.FunctionMapping;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;
using Library = BrilaTor.Models.Decoders.DecoderModels;

namespace PriteDor.Tests.Functions
{
    public class FunctionMappingPagesTests : PagesFixture
    {
        /// <summary>
        /// Add on the mapping page, then a key and an output picked, as a user does.
        /// </summary>
        private async Task<FunctionMappingGeneralPage> Add(object currentObject, string key, string output)
        {
            // The general page is opened through its menu entry for either a decoder or a project;
            // the tests pass both.
            var general = await Open<FunctionMappingGeneralPage>(currentObject);
            await Tap(Views<Button>(general).Single(button => button.Text == "Add"));
            var keys = await Shown<SelectFunctionKeysPage>();
            if (key != null)
                await Choose<SelectItem>(Views<ListView>(keys).Single(), item => item.Title == key);
            await Tap(Views<Button>(keys).Single());
            // With no key chosen, the key page's button is not expected to lead on to the output
            // page, so the helper returns at once and output is not used.
            if (key == null)
                return general;
            var outputs = await Shown<SelectConnectorsPage>();
            await Choose<SelectItem>(Views<ListView>(outputs).Single(), item => item.Title == output);
            await Tap(Views<Button>(outputs).Single());
            // Callers read the mapping back only after the general page is on top again.
            await Until(() => Top == general);
            return general;
        }

        /// <summary>
        /// The mapping's detail page and its Delete.
        /// </summary>
        private async Task Delete(FunctionMappingGeneralPage general, string text)
        {
            // Appearing is sent again before the list is searched, so the item is looked up in the
            // list the page shows on return. Its Title has the form "F3 > AUX1".
            await Appear(general);
            await Choose<MappingDetailViewModel>(Views<ListView>(general).Single(), mapping => mapping.Title == text);
            var detail = await Shown<MappingDetailPage>();
            await Click("Delete");
            await Until(() => Top == general);
        }

        [Fact]
        public async Task MappingAddedAndDeletedOnTheDecoderIsReadBackFromItsCvs()
        {
            // Read builds a new decoder object on every call, so each use reads the CVs afresh
            // from the device rather than reusing an earlier object.
            SolderaSmartDecoderXP5_1 Read() => OnTrack(locomotive => new SolderaSmartDecoderXP5_1(new Library.SolderaSmartDecoderXP5_1(locomotive, Xp51)), true);
            var general = await Add(Read(), "F3", "AUX1");
            // After F3 is mapped to AUX1, CVs 257 to 261 on page 7, bank 0 must hold exactly these
            // five bytes.
            Assert.Equal(new byte?[] { 0x10, 3, 0xFF, 0xFF, 0b100 }, Enumerable.Range(257, 5).Select(cv => Paged(7, 0, cv)));
            var read = Read().GetFunctionMappings().Single();
            // The mapping parsed back from the CVs must get the same title the page lists, which
            // is also the text Delete searches for.
            Assert.Equal("F3 > AUX1", new MappingDetailViewModel(Read(), read).Title);

            await Delete(general, "F3 > AUX1");
            // A fresh read after Delete finds no mapping left in the CVs.
            Assert.Empty(Read().GetFunctionMappings());
        }

        [Fact]
        public async Task MappingAddedAndDeletedInTheProjectSurvivesSaveAndOpen()
        {
            var project = Project(eDecoderModel.SolderaSmartDecoder4_1);
            var general = await Add(project, "F1", "AUX2");
            var opened = Reopen(project);
            var mapping = opened.GetFunctionMappings().Single();
            // The reopened mapping has exactly one key, number 1, and exactly one physical output,
            // AUX2.
            Assert.Equal((1, eConnectorPhysical.AUX2), (mapping.Ons.Single().Number, (eConnectorPhysical)mapping.OutsPhysical.Single()));

            await Delete(general, "F1 > AUX2");
            Assert.Empty(Reopen(project).GetFunctionMappings());
        }

        [Fact]
        public async Task MappingWithoutAKeyAndAMappingTheSimpleMappingHasNoRoomForAreRefused()
        {
            var project = Project(eDecoderModel.SolderaSmartDecoderXP5_1);
            // With a null key, Add returns without waiting for the general page, so the test waits
            // for it here.
            var general = await Add(project, null, null);
            await Until(() => Top == general);
            // Nothing may be added, neither on the open project nor in its saved file.
            Assert.Empty(project.GetFunctionMappings());
            Assert.Empty(Reopen(project).GetFunctionMappings());

            // The simple mapping takes none; once converted to the complex one it does.
            var decoder = OnTrack(locomotive => new SolderaSmartDecoder4_1(new Library.SolderaSmartDecoder4_1(locomotive, IntelliDrive)), true);
            general = await Open<FunctionMappingGeneralPage>(decoder);
            Assert.Equal(14, general.ViewModel.FunctionMappings.Count);
            await Tap(Views<Button>(general).Single(button => button.Text == "Add"));
            // Add stays on the general page instead of opening the key page, and conversion is
            // offered instead.
            Assert.Same(general, Top);
            Assert.True(general.ViewModel.CanConvert);
            await Tap(Views<Button>(general).Single(button => button.Text == "Complex mapping"));
            // Conversion ends when CanConvert turns false; after that, Add must open the key page.
            await Until(() => !general.ViewModel.CanConvert);
            Assert.True(decoder.IsComplexMappingEnabled);
            await Tap(Views<Button>(general).Single(button => button.Text == "Add"));
            await Shown<SelectFunctionKeysPage>();
        }
    }
}
