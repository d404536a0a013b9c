using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Devices.SmartProgrammer;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;

namespace PriteDor.Tests.ManagedObjects
{
    using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

    /// <summary>
    /// Pages of a connected SmartProgrammer's menu on the headless platform, pushed and shown as
    /// the platform shows them, against the programmer's stand-in.
    /// </summary>
    public abstract class ProgrammerPageTests : IAsyncLifetime
    {
        protected readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        protected SolderaSmartProgrammer programmer;
        protected Application app;
        private Page shown;
        private readonly System.IO.TextReader input = Console.In;

        public virtual async Task InitializeAsync()
        {
            Forms.Init();
            programmer = new SolderaSmartProgrammer(new Station(device.Address));
            Assert.True(await programmer.Connect());
            MasterViewModel.OpenObject = programmer;
            app = await OnMain(() =>
            {
                Shared.Clear();
                return new Application { MainPage = new NavigationPage(new ContentPage()) { IsPlatformEnabled = true } };
            });
        }

        public virtual async Task DisposeAsync()
        {
            Console.SetIn(input);
            await programmer.Disconnect();
            device.Stop();
        }

        /// <summary>The shared toolbar, which the menu page shows for the page beside it.</summary>
        protected static IList<ToolbarItem> Shared => ToolbarItemsViewModel.GetInstance().ToolbarItems;

        /// <summary>The lines the next alerts and action sheets read as their answers.</summary>
        protected static void Answer(string lines) => Console.SetIn(new System.IO.StringReader(lines));

        protected async Task Back()
        {
            await await OnMain(() => app.MainPage.Navigation.PopAsync());
        }

        protected Page Top() => ((NavigationPage)app.MainPage).CurrentPage;

        protected async Task<T> Push<T>(T page) where T : Page
        {
            await await OnMain(() => app.MainPage.Navigation.PushAsync(page));
            return (T)await Shown();
        }

        /// <summary>The page on top, sent Appearing (and the one before Disappearing) as the platform does.</summary>
        protected Task<Page> Shown()
        {
            return OnMain(() =>
            {
                if (Top() != shown)
                {
                    (shown as IPageController)?.SendDisappearing();
                    shown = Top();
                    shown.IsPlatformEnabled = true;
                    ((IPageController)shown).SendAppearing();
                }
                return shown;
            });
        }

        protected static bool Click(System.Collections.Generic.IList<ToolbarItem> items, string text)
        {
            ((IMenuItemController)items.Single(item => item.Text == text)).Activate();
            return true;
        }
    }
}
