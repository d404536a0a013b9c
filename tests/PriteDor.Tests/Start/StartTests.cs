/*
 * Starts the application on headless Xamarin.Forms, with a new program-data folder and a local
 * product server, and follows the first pages: the database update page, then settings on the
 * first run or welcome on later ones. Start builds App on the main thread and sends Appearing to
 * its main page, as the platform would when showing it. The tests wait for the update page's Next
 * or Refresh toolbar item as the sign that the update has finished or failed. A third test shows
 * that HUD events open the popup of their type and that removing the HUD closes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.EventArgs;
using PriteDor.Models;
using PriteDor.Views;
using PriteDor.Views.Common;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;

namespace PriteDor.Tests.Start
{
    /// <summary>
    /// The start: PriteDor.App on the headless platform, the product database updated from the
    /// product server stand-in, in a program-data folder of its own.
    /// </summary>
    [Collection("ProgramData")]
    public class StartTests : IDisposable
    {
        private readonly ProductServer.Server server = new ProductServer.Server();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string formerFolder = BrilaTor.Models.App.ProgramDataPath;

        public StartTests()
        {
            Forms.Init();
            BrilaTor.Models.App.ProgramDataPath = folder;
            server.Start();
            BrilaTor.Models.App.SetSetting("ProductServerAddress", server.Address);
        }

        public void Dispose()
        {
            server.Stop();
            BrilaTor.Models.App.ProgramDataPath = formerFolder;
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task StartLeadsToSettingsOnFirstRunAndToWelcomeAfter()
        {
            var app = await Start();
            var updating = Assert.IsType<UpdatingDatabasePage>(Top(app));
            // The Next item appears once the update has ended.
            await Until(() => updating.ToolbarItems.Contains(updating.ToolbarItemNext));
            Assert.True(updating.ViewModel.IsFinished);
            await OnMain(() => Click(updating.ToolbarItemNext));
            var settings = Assert.IsType<SettingsPage>(Top(app));

            // Next on the settings page asks whether to show them again: no.
            var input = Console.In;
            // Answers "n" to the question, which leaves Datastore.ApplicationShowSettings false.
            Console.SetIn(new StringReader("n\n"));
            try
            {
                await OnMain(() => { app.MainPage.IsPlatformEnabled = true; return Click(settings.ToolbarItemNext); });
                await Until(() => Top(app) is WelcomePage);
            }
            finally
            {
                // Restored in finally, so later tests do not read leftover input.
                Console.SetIn(input);
            }
            Assert.False(Datastore.ApplicationShowSettings);

            // A second start in the same folder is no longer a first run, so Next leads straight
            // to the welcome page.
            app = await Start();
            updating = (UpdatingDatabasePage)Top(app);
            await Until(() => updating.ToolbarItems.Contains(updating.ToolbarItemNext));
            await OnMain(() => Click(updating.ToolbarItemNext));
            Assert.IsType<WelcomePage>(Top(app));
            await OnMain(() => { ((IPageController)updating).SendDisappearing(); return true; });
            Assert.False(await FollowsToolbar(updating));
            // The mode is the settings page's expert switch.
            new PriteDor.ViewModels.Common.SettingsViewModel().IsExpertMode = true;
            // The expert switch on the settings view model is stored as the interface mode.
            Assert.Equal(Enums.eUserInterfaceMode.Expert, Datastore.ApplicationUserInterfaceMode);
        }

        [Fact]
        public async Task UpdateErrorOffersNextOnlyWithLocalData()
        {
            // The server is stopped before the first start, so there is no local data at all.
            server.Stop();
            var app = await Start();
            var updating = (UpdatingDatabasePage)Top(app);
            await Until(() => updating.ToolbarItems.Contains(updating.ToolbarItemRefresh));
            Assert.True(updating.ViewModel.IsError);
            Assert.StartsWith("The product server could not be reached", updating.ViewModel.Message);
            // Gives a late Next item time to appear before checking that it did not.
            await Task.Delay(500);
            Assert.DoesNotContain(updating.ToolbarItemNext, updating.ToolbarItems);

            // Refresh once the server is back: the update finishes and fills the database.
            server.Start();
            // Written again after the restart, since the address is read from the running server.
            BrilaTor.Models.App.SetSetting("ProductServerAddress", server.Address);
            await OnMain(() => Click(updating.ToolbarItemRefresh));
            await Until(() => updating.ToolbarItems.Contains(updating.ToolbarItemNext));

            // Server gone again: the update fails, but the local data lets the user go on.
            server.Stop();
            // A third start with the server down: the rows from the refresh are now local, so Next
            // is offered despite the error.
            app = await Start();
            updating = (UpdatingDatabasePage)Top(app);
            await Until(() => updating.ToolbarItems.Contains(updating.ToolbarItemNext));
            Assert.True(updating.ViewModel.IsError);
        }

        [Fact]
        public async Task HudShowsThePopupOfItsTypeAndRemovesIt()
        {
            var app = await OnMain(() => new App());
            var popups = new (ShowHudEventArgs.eHudType, Type)[]
            {
                (ShowHudEventArgs.eHudType.Indeterminate, typeof(ActivityIndicatorPopupPage)),
                (ShowHudEventArgs.eHudType.InfiniteProgressAndMessage, typeof(ActivityProgressPopupPage)),
                (ShowHudEventArgs.eHudType.TextIndeterminate, typeof(TextPopupPage)),
            };
            foreach (var (hudType, pageType) in popups)
            {
                // Each HUD type is shown in turn, replacing the previous popup.
                BrilaTor.Models.App.OnShowHud(this, new ShowHudEventArgs { HudType = hudType, Message = "working" });
                // A new HUD replaces the one shown.
                await Until(() => PopupNavigation.Instance.PopupStack.Count > 0 && PopupNavigation.Instance.PopupStack.All(popup => popup.GetType() == pageType));
            }
            BrilaTor.Models.App.OnRemoveHud(this, EventArgs.Empty);
            // Removing the HUD empties the popup stack.
            await Until(() => PopupNavigation.Instance.PopupStack.Count == 0);
        }

        private static async Task<App> Start()
        {
            return await OnMain(() =>
            {
                // Built on the main thread, then sent Appearing as the platform would when showing
                // the main page.
                var app = new App();
                ((IPageController)app.MainPage).SendAppearing();
                return app;
            });
        }
    }
}
