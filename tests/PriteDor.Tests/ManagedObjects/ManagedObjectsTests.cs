/*
 * Exercises the car and accessory editing pages against the SmartProgrammer's stored records,
 * reading them back as JSON strings from the command station after each step. A record is written
 * as soon as the item page for a new object opens, so going back from a new draft must delete that
 * record again. Leaving an existing car with unsaved changes asks a yes/no question, and its
 * answer is queued beforehand with Answer. Page changes are awaited through Until on the top page
 * and through Shown, because clicks run on the main thread and navigation completes later.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Devices.SmartProgrammer;
using PriteDor.ViewModels.ManagedObjects;
using PriteDor.Views.ManagedObjects;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;

namespace PriteDor.Tests.ManagedObjects
{
    /// <summary>
    /// The stored cars and accessories of a SmartProgrammer, edited through their pages.
    /// </summary>
    [Collection("ProgramData")]
    public class ManagedObjectsTests : ProgrammerPageTests
    {
        [Fact]
        public async Task AccessoryIsAddedNamedEditedAndDeletedAndADraftLeftIsDropped()
        {
            var add = await Push(new AddAccessoryPage());
            add.ViewModel.Address = 12;
            await OnMain(() => Click(add.ToolbarItems, "Next"));
            var item = Assert.IsType<AccessoryItemPage>(await Shown());
            Assert.True(item.ViewModel.IsNew);
            // The record already exists when the item page opens, before any name is given; the
            // trailing comma keeps a longer address such as 120 from matching.
            Assert.Contains("\"Address\":12,", StoredAccessories()["12"]);
            item.ViewModel.Accessory.Name1 = "Weiche 12";
            await OnMain(() => Click(item.ToolbarItems, "Next"));
            await Until(() => Top() != item);
            await Shown();
            // Next on the item page stores the name and closes the page.
            Assert.Contains("\"Name1\":\"Weiche 12\"", StoredAccessories()["12"]);

            // From the list: an edit is stored on going back.
            var list = await Push(new AccessoryListPage());
            // A list title is the address followed by the first name.
            Assert.Equal(new[] { "12 Weiche 12" }, Accessories(list).Items.Select(i => i.Title));
            await OnMain(() => ((ListView)list.Content).SelectedItem = Accessories(list).Items[0]);
            item = Assert.IsType<AccessoryItemPage>(await Shown());
            Assert.False(item.ViewModel.IsNew);
            item.ViewModel.Accessory.Address = 14;
            // The back button stores the edit. The single record afterwards is keyed by the new
            // address, as the key 14 in the draft check below shows.
            await OnMain(() => app.MainPage.SendBackButtonPressed());
            Assert.Same(list, await Shown());
            Assert.Contains("\"Address\":14,", Assert.Single(StoredAccessories()).Value);

            // A new draft left by going back is dropped.
            await OnMain(() => Click(Shared, "Add"));
            await Until(() => Top() is AddAccessoryPage);
            add = (AddAccessoryPage)await Shown();
            add.ViewModel.Address = 20;
            await OnMain(() => Click(add.ToolbarItems, "Next"));
            await Until(() => Top() is AccessoryItemPage);
            await Shown();
            // The draft at address 20 is stored as soon as its item page opens, which makes two
            // records.
            Assert.Equal(2, StoredAccessories().Count);
            await OnMain(() => app.MainPage.SendBackButtonPressed());
            Assert.Same(list, await Shown());
            // Going back from a new item removes its record from the store and its entry from the
            // list.
            Assert.Equal(new[] { "14" }, StoredAccessories().Keys);
            Assert.Single(Accessories(list).Items);

            // Deleted from its page.
            await OnMain(() => ((ListView)list.Content).SelectedItem = Accessories(list).Items[0]);
            item = (AccessoryItemPage)await Shown();
            // Delete removes the record and the list entry and returns to the list.
            await OnMain(() => Click(item.ToolbarItems, "Delete"));
            await Until(() => Top() == list);
            await Shown();
            Assert.Empty(StoredAccessories());
            Assert.Empty(Accessories(list).Items);
        }

        [Fact]
        public async Task ListsClearTheStoredCarsAndAccessories()
        {
            // StoreChanges writes each car to the store; the accessory shows up in the list with
            // no such call.
            programmer.AddManagedCar("V 60", 60).StoreChanges();
            programmer.AddManagedCar("V 100", 100).StoreChanges();
            programmer.AddManagedAccessory(7);
            var cars = await Push(new CarListPage());
            // A car title is the name with the address in brackets, listed in the order the cars
            // were added.
            Assert.Equal(new[] { "V 60 (60)", "V 100 (100)" }, ((CarListViewModel)cars.BindingContext).Items.Select(i => i.Title));
            await OnMain(() => Click(Shared, "Clear"));
            // .Result blocks until the store read completes.
            Assert.Empty(programmer.CommandStation.GetStored("car").Result);

            var accessories = await Push(new AccessoryListPage());
            Assert.Single(Accessories(accessories).Items);
            await OnMain(() => Click(Shared, "Clear"));
            Assert.Empty(StoredAccessories());
            Assert.Empty(Accessories(accessories).Items);
        }

        [Fact]
        public async Task CarIsAddedDetectedRenamedGivenAFunctionAndDeleted()
        {
            // Gives the device's decoder the value 42, which Detect then reports as the address.
            device.Decoder.Set(1, 42);
            var add = await Push(new AddCarPage());
            await OnMain(() => Click(add.ToolbarItems, "Detect"));
            await Until(() => add.ViewModel.Address == 42);
            // Detection leaves the device switched off.
            Assert.Equal(SmartProgrammerDevice.ModeOff, device.Mode);

            // A car without a name is not added.
            await OnMain(() => Click(add.ToolbarItems, "Next"));
            // This is a fixed wait because a refused Next changes nothing to poll: the page stays
            // on top and no car is stored.
            await Task.Delay(300);
            Assert.Same(add, Top());
            Assert.Empty(programmer.CommandStation.GetStored("car").Result);

            add.ViewModel.Name = "BR 218";
            await OnMain(() => Click(add.ToolbarItems, "Next"));
            await Until(() => Top() is CarItemPage);
            var item = (CarItemPage)await Shown();
            Assert.Equal(new[] { "Refresh", "Delete" }, item.ToolbarItems.Select(t => t.Text));
            // A named car is stored on Next, with its name written before its address.
            Assert.Contains("\"Name\":\"BR 218\",\"Address\":42", Stored());

            // Renamed, then F0 switched on on its own page: leaving the car asks, and Yes stores both.
            var car = (CarListViewModel.CarItem)item.BindingContext;
            car.Name = "BR 218 Ost";
            var list = ((StackLayout)item.Content).Children.OfType<ListView>().Single();
            await OnMain(() => list.SelectedItem = car.Functions[0]);
            var function = Assert.IsType<CarFunctionPage>(await Shown());
            function.ViewModel.IsActive = true;
            function.ViewModel.IconIndex = 1;
            // The changes are not stored yet, so the record still has the old name.
            Assert.Contains("\"BR 218\"", Stored());
            await Back();
            Assert.Same(item, await Shown());
            // The function title is its F number followed by the name of its icon; icon index 1
            // gives Light.
            Assert.Equal("F0 Light", car.Functions[0].Title);
            // Queued before going back because leaving the changed car asks whether to store; y
            // stores the new name and the F0 change together.
            Answer("y\n");
            await Back();
            await Shown();
            // Storing finishes after the page closes, so the record is polled.
            await Until(() => Stored().Contains("BR 218 Ost"));
            Assert.Contains("{\"Icon\":1,\"IsActive\":true", Stored());

            // Deleted from its page: no question, no record.
            item = await Push(new CarItemPage(new CarListViewModel.CarItem(programmer.GetManagedCars().Single())));
            await OnMain(() => Click(item.ToolbarItems, "Delete"));
            await Until(() => Top() != item);
            await Shown();
            // Delete needs no queued answer here and leaves no car record.
            Assert.Empty(programmer.CommandStation.GetStored("car").Result);
        }

        [Fact]
        public async Task RailComRefreshTakesTheReportedIconsAndNoOnLeavingDropsThem()
        {
            device.Decoder.Set(1, 42);
            device.Decoder.SetPaged(1, 1, 258, 2);
            var car = new CarListViewModel.CarItem(programmer.AddManagedCar("BR 218", 42));
            var item = await Push(new CarItemPage(car));
            // Refresh reads the icons the decoder reports: F0 gets index 2, titled Sound, and F1
            // keeps index 0.
            await OnMain(() => Click(item.ToolbarItems, "Refresh"));
            await Until(() => car.Functions[0].IconIndex == 2);
            Assert.Equal("F0 Sound", car.Functions[0].Title);
            Assert.Equal(0, car.Functions[1].IconIndex);
            // The refreshed icons count as unsaved changes.
            Assert.True(car.ShowSaveIcon);
            // After the read, the device returns to off.
            await Until(() => device.Mode == SmartProgrammerDevice.ModeOff);

            // Answering n on leaving discards the refreshed icons, so F0 falls back to index 0.
            Answer("n\n");
            await Back();
            await Shown();
            await Until(() => !car.ShowSaveIcon);
            Assert.Equal(0, car.Functions[0].IconIndex);
        }

        private static AccessoryListViewModel Accessories(Page page) => (AccessoryListViewModel)page.BindingContext;

        /// <summary>
        /// .Result blocks until the read completes; the dictionary is keyed by address, as the
        /// checks above show.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> StoredAccessories() => programmer.CommandStation.GetStored("accessory").Result;

        /// <summary>
        /// Single throws unless exactly one car is stored, so this helper only works where one car
        /// exists.
        /// </summary>
        private string Stored() => programmer.CommandStation.GetStored("car").Result.Values.Single();
    }
}
