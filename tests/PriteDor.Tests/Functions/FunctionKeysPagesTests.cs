/*
 * Drives the function key pages as a user would and checks what reaches the decoder's paged CVs or
 * the saved project. It does this once on a decoder read from the programming track and once on a
 * project file. Pages are opened through the fixture's menu helpers, then items are chosen and
 * toolbar items pressed. Results are read back through Paged on the device, or through Reopen for
 * the project.
 */
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Enums.RailCom;
using BrilaTor.Models.DataStore;
using PriteDor.Enums;
using PriteDor.Interfaces.Project;
using PriteDor.Models;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels.FunctionKeys;
using PriteDor.Views.FunctionKeys;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;
using Library = BrilaTor.Models.Decoders.DecoderModels;

namespace PriteDor.Tests.Functions
{
    public class FunctionKeysPagesTests : PagesFixture
    {
        [Fact]
        public async Task ExpertsToggleAKeyAndItsDetailsAreWrittenToTheDecoder()
        {
            // writeDirect true turns on automatic CV writing, which the Paged checks below depend
            // on, since no explicit write step follows an edit.
            var decoder = OnTrack(locomotive => new SolderaSmartDecoderEmergency(new Library.SolderaSmartDecoderEmergency(locomotive, IntelliDrive)), true);
            var general = await Open<FunctionKeysGeneralPage>(decoder);
            // The general page is expected to list keys numbered 0 to 67 in order, 68 in all.
            Assert.Equal(Enumerable.Range(0, 68), general.ViewModel.FunctionKeys.Select(key => (int)key.Number));

            // Edit is offered in expert mode only; Next once a key is chosen.
            Datastore.ApplicationUserInterfaceMode = eUserInterfaceMode.Standard;
            var toggle = await Open<ToggleFunctionKeyPage>(decoder);
            Assert.Null(Toolbar("Edit"));
            // The page is cycled through Disappearing and Appearing so its toolbar is rebuilt
            // under the new mode.
            await Disappear(toggle);
            Datastore.ApplicationUserInterfaceMode = eUserInterfaceMode.Expert;
            await Appear(toggle);
            Assert.NotNull(Toolbar("Edit"));
            Assert.Null(Toolbar("Next"));
            var list = Views<ListView>(toggle).Single();
            // Choosing sets the list's SelectedItem; the view model is expected to turn that into
            // the key's IsActive flag.
            await Choose<FunctionDetailViewModel.ToggleFunctionKeyItem>(list, item => item.Title == "F3");
            Assert.True(toggle.ViewModel.ToggleFunctionKeys[3].IsActive);

            // Edit makes F3 momentary: bit 7 of its RailCom flags, CV 263 on page 1, bank 1.
            await Click("Edit");
            Assert.Equal((byte)0x80, Paged(1, 1, 263));
            Assert.Equal("Momentary", toggle.ViewModel.ToggleFunctionKeys[3].Mode);

            await Click("Next");
            var detail = await Shown<FunctionDetailPage>();
            // Assert.Same shows the detail page edits the decoder's own key object, so its edits
            // go to that decoder's CVs.
            Assert.Same(decoder.GetFunctionKey(3), detail.ViewModel.Function);
            await Set(() => Views<Picker>(detail).Single().SelectedIndex = (int)eFunctionIcon.FunctionSound);
            await Set(() => Views<Switch>(detail).Single().IsToggled = false);
            // With the sound icon chosen and momentary switched off, CV 264 holds the icon's enum
            // value and CV 263 falls back to 0.
            Assert.Equal(((byte?)eFunctionIcon.FunctionSound, (byte?)0), (Paged(1, 1, 264), Paged(1, 1, 263)));
        }

        [Fact]
        public async Task ProjectListsItsDecodersKeysAndKeepsTheDetailsOfOne()
        {
            var project = Project(eDecoderModel.SolderaSmartDecoderXP5_1);
            var toggle = await Open<ToggleFunctionKeyPage>(project);
            // The page must list the project decoder's keys in the same order as GetFunctionKeys.
            Assert.Equal(project.DecoderInternal.GetFunctionKeys().Select(key => key.Number), toggle.ViewModel.ToggleFunctionKeys.Select(item => item.FunctionKey.Number));
            await Choose<FunctionDetailViewModel.ToggleFunctionKeyItem>(Views<ListView>(toggle).Single(), item => item.Title == "F4");
            await Click("Next");
            var detail = await Shown<FunctionDetailPage>();
            // All three controls are changed in one main-thread call.
            await Set(() =>
            {
                Views<Entry>(detail).Single().Text = "Horn";
                Views<Picker>(detail).Single().SelectedIndex = (int)eFunctionIcon.FunctionSound;
                Views<Switch>(detail).Single().IsToggled = true;
            });

            // Reopen saves and loads the project again, so name, icon and momentary flag are
            // checked from the serialized file, not the open object.
            var key = (IRailcomFunction)Reopen(project).GetFunctionKey(4);
            Assert.Equal(("Horn", eFunctionIcon.FunctionSound, true), (key.Name, key.FunctionRailComIcon, key.IsFunctionMoment));
            await Disappear(detail);
            // Once the detail page has disappeared it must no longer follow the shared toolbar.
            Assert.False(await FollowsToolbar(detail));
        }
    }
}
