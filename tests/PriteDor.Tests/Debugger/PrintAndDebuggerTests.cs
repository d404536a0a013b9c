/*
 * Tests the print sheets, the SmartBox console and configuration, and the log page against a
 * temporary program data folder. The constructor points BrilaTor.Models.App.ProgramDataPath at a
 * new folder under the temp path. Dispose restores the former path and deletes that folder, so
 * files a test writes stay out of the real data folder. The nested Printer is registered with
 * DependencyService, so print commands store their output in its static Printed field, and the
 * tests poll that field with Until. The xUnit collection keeps these tests from running in
 * parallel with others in the same collection that also change the shared path.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Models.CommandStations.Esu;
using Devices.EsuPlatform2;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Debugger;
using PriteDor.Views.Common;
using PriteDor.Views.Debugger;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;

namespace PriteDor.Tests.Debugger
{
    /// <summary>
    /// The decoder sheet, the SmartBox console and configuration, and the log page.
    /// </summary>
    [Collection("ProgramData")]
    public class PrintAndDebuggerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the path before the
        /// constructor replaces it.
        /// </summary>
        private readonly string formerFolder = BrilaTor.Models.App.ProgramDataPath;

        public PrintAndDebuggerTests()
        {
            // Xamarin.Forms must be initialized before any page or view below is created.
            Forms.Init();
            BrilaTor.Models.App.ProgramDataPath = folder;
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            BrilaTor.Models.App.ProgramDataPath = formerFolder;
            // The recursive delete also removes any log files written during the test.
            Directory.Delete(folder, true);
        }

        private class Printer : Interfaces.Common.IPrint
        {
            /// <summary>
            /// This field is static, so the test can read it without the instance that
            /// DependencyService creates. It is never reset, so it keeps the last printed text from
            /// earlier steps and earlier tests.
            /// </summary>
            public static string Printed;

            public Task PrintWebView(WebView webView)
            {
                // The cast expects an HTML source and throws InvalidCastException for any other
                // WebViewSource.
                Printed = ((HtmlWebViewSource)webView.Source).Html;
                return Task.CompletedTask;
            }

            public Task PrintView(View view)
            {
                // Label texts joined with newlines give the "Name: BR 01\nAddress: 12" shape that
                // the assertions look for.
                Printed = string.Join("\n", Labels(view));
                return Task.CompletedTask;
            }
        }

        [Fact]
        public async Task PrintingAProjectPrintsItsNameAddressAndMappings()
        {
            DependencyService.Register<Interfaces.Common.IPrint, Printer>();
            var project = new ProjectFile(eDecoderModel.SolderaSmartDecoder4_1);
            project.RailComLocomotiveName = "BR 01";
            project.ShortDccAddress = 12;
            var added = project.AddFunctionMapping();
            added.Ons.Add(project.AddFunctionKey(2));
            added.OutsPhysical.Add(eConnectorPhysical.AUX1);
            string mapping = project.GetFunctionMappings().Last().Name;
            var sheet = await OnMain(() => new PdfPrintPage(project));

            // Single throws unless the sheet has exactly one button, which is the print button.
            await OnMain(() => { ((IButtonController)Views<Button>(sheet).Single()).SendClicked(); return true; });
            // Printing is awaited through the page, so the test waits until the Printer has been
            // called.
            await Until(() => Printer.Printed != null);
            Assert.Contains("Name: BR 01\nAddress: 12", Printer.Printed);
            // The expected text is the mapping's name, then key F2, then the remaining columns,
            // and finally the outputs heading followed by AUX1.
            Assert.Contains(mapping + "\nF2\nF\n-\n-\nAusgänge\nAUX1", Printer.Printed);

            // The web view shows and prints a sheet as a page.
            var document = new PriteDor.Models.DecoderInformationDocument { Name = "BR <01>", Address = 1234 };
            document.Functions.Add(new PriteDor.Models.PdfDecoderDocument.PdfDocumentFunctions { Name = "Light" });
            var web = await OnMain(() => new WebViewPrintPage(document));
            await OnMain(() => { ((IMenuItemController)web.ToolbarItemPrint).Activate(); return true; });
            // Printed still holds the sheet text from above, so this waits for the HTML page
            // rather than for any value.
            await Until(() => Printer.Printed.StartsWith("<html>"));
            // The angle brackets in the name must appear HTML-escaped in the printed page.
            Assert.Contains("<h1>BR &lt;01&gt;</h1><p>Address: 1234</p>", Printer.Printed);
            Assert.Contains("<td>Light</td>", Printer.Printed);
        }

        [Fact]
        public async Task SmartBoxConsoleShowsRepliesAndTheConfigurationSwitchesTheStation()
        {
            // The using block disposes the started device even when an assertion fails.
            using (var device = (EsuPlatform2Device)new EsuPlatform2Device("SmartBox").Start())
            {
                var box = new PriteDor.Models.Implementions.SolderaSmartBox(new BrilaTor.Models.CommandStations.Esu.SolderaSmartBox(device.Address));
                var console = await OnMain(() => new SolderaSmartBoxCommandPage(box));
                var picker = console.FindByName<Picker>("PickerCommandType");
                var response = console.FindByName<Editor>("EditorResponse");
                // The picker, the destination entry and the click are set in one main-thread call,
                // so the click sends the chosen command to destination 1.
                await OnMain(() => { picker.SelectedItem = "Help"; console.FindByName<Entry>("EntryCommandDestination").Text = "1"; ((IButtonController)Views<Button>(console).Single()).SendClicked(); return true; });
                await Until(() => response.Text != null);
                Assert.Contains("1 verbs[get,set,help]", response.Text);

                // No command chosen: the station's error reply.
                await OnMain(() => { picker.SelectedItem = null; ((IButtonController)Views<Button>(console).Single()).SendClicked(); return true; });
                // The response already holds the first reply, so this waits for the error text
                // rather than for a non-null value.
                await Until(() => response.Text.Contains("unknown command"));

                // The configuration view model takes no constructor argument, so the box is handed
                // over through MasterViewModel.OpenObject just before it is built.
                MasterViewModel.OpenObject = box;
                var configuration = new SolderaSmartBoxConfigViewModel();
                // The switch starts in the station's own state.
                Assert.True(configuration.TrackPowerState);
                configuration.TrackPowerState = false;
                // The setter switches the device at once, without any await, so the state can be
                // checked on the next line.
                Assert.False(device.Running);
                configuration.TrackPowerState = true;
                Assert.True(device.Running);
            }
        }

        [Fact]
        public void LogPageShowsTheLoggedLines()
        {
            // The file is written into the temporary folder that the constructor made the program
            // data path, and LogViewModel reads its lines from there.
            File.WriteAllText(Path.Combine(folder, "2026-12-15.log"), "12:00:00.0000 decoder read\n");
            Assert.Contains("decoder read", new LogViewModel().Text);
        }
    }
}
