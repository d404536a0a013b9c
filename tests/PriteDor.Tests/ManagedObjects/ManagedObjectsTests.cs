using System;
using System.Linq;
using System.Threading.Tasks;
using Devices.SmartProgrammer;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using PriteDor.Views.ManagedObjects;
using Xamarin.Forms;
using Xunit;

namespace PriteDor.Tests.ManagedObjects
{
    using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

    /// <summary>
    /// The stored cars and accessories of a SmartProgrammer, edited through their pages on the
    /// headless platform against the programmer's stand-in.
    /// </summary>
    [Collection("ProgramData")]
    public class ManagedObjectsTests : IAsyncLifetime
    {
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        private SolderaSmartProgrammer programmer;
        private App app;
        private Page shown;

        public async Task InitializeAsync()
        {
            Forms.Init();
            programmer = new SolderaSmartProgrammer(new Station(device.Address));
            Assert.True(await programmer.Connect());
            MasterViewModel.OpenObject = programmer;
            app = await OnMain(() => new App());
        }

        public async Task DisposeAsync()
        {
            await programmer.Disconnect();
            device.Stop();
        }

        [Fact]
        public async Task AccessoryIsAddedNamedAndKeptOrDroppedOnLeaving()
        {
            var add = await Push(new AddAccessoryPage());
            add.ViewModel.Address = 12;
            await OnMain(() => Click(add.ToolbarItems, "Next"));
            var item = Assert.IsType<AccessoryItemPage>(await Shown());
            Assert.Contains("12", device.Stored["accessory"].Keys);
            item.ViewModel.Accessory.Name1 = "Weiche 12";
            await OnMain(() => Click(item.ToolbarItems, "Next"));
            await Until(() => !(Top() is AccessoryItemPage));
            await Shown();
            Assert.Contains("Weiche 12", device.Stored["accessory"]["12"]);
        }

        private Page Top() => ((NavigationPage)app.MainPage).CurrentPage;

        private async Task<T> Push<T>(T page) where T : Page
        {
            await await OnMain(() => app.MainPage.Navigation.PushAsync(page));
            return (T)await Shown();
        }

        /// <summary>The page on top, sent Appearing (and the one before Disappearing) as the platform does.</summary>
        private Task<Page> Shown()
        {
            return OnMain(() =>
            {
                if (Top() != shown)
                {
                    (shown as IPageController)?.SendDisappearing();
                    shown = Top();
                    ((IPageController)shown).SendAppearing();
                }
                return shown;
            });
        }

        private static bool Click(System.Collections.Generic.IList<ToolbarItem> items, string text)
        {
            ((IMenuItemController)items.Single(item => item.Text == text)).Activate();
            return true;
        }

        private static Task<T> OnMain<T>(Func<T> action)
        {
            var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    result.SetResult(action());
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
            });
            return result.Task;
        }

        private static async Task Until(Func<bool> condition, int seconds = 10)
        {
            for (int i = 0; i < seconds * 20; i++)
            {
                if (await OnMain(condition))
                {
                    return;
                }
                await Task.Delay(50);
            }
            throw new TimeoutException();
        }
    }
}
