/*
 * Lists the accessories of the open IManagedAccessories as AccessoryItem view models.
 * LoadItemsCommand fills the list, and ClearAccessoriesCommand empties it, deleting each accessory
 * before dropping its item. Adding pushes AddAccessoryPage. Each item's DeleteCommand deletes its
 * accessory and closes the page it was edited on, modal or pushed.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Views.ManagedObjects;
using Xamarin.Forms;

namespace PriteDor.ViewModels.ManagedObjects
{
    /// <summary>
    /// The accessories stored in the station whose menu is open.
    /// </summary>
    public class AccessoryListViewModel : BaseViewModel
    {
        public AccessoryListViewModel()
        {
            Title = Translation.GetTranslation("menu.accessories");
            Accessories = MasterViewModel.OpenObject as IManagedAccessories;
            LoadItemsCommand = new Command(() =>
            {
                // Cleared first, so each reload gives exactly one item per accessory that
                // GetManagedAccessories returns.
                Items.Clear();
                foreach (IManagedAccessory accessory in Accessories.GetManagedAccessories())
                {
                    Items.Add(new AccessoryItem(accessory));
                }
            });
            AddAccessoryCommand = new Command(async () => await Application.Current.MainPage.Navigation.PushAsync(new AddAccessoryPage()));
            ClearAccessoriesCommand = new Command(() =>
            {
                // Loops over a copy because items are removed inside the loop, and changing an
                // ObservableCollection while enumerating it throws.
                foreach (AccessoryItem item in Items.ToArray())
                {
                    item.Accessory.Delete();
                    Items.Remove(item);
                }
            });
        }

        public IManagedAccessories Accessories { get; }

        public ObservableCollection<AccessoryItem> Items { get; } = new ObservableCollection<AccessoryItem>();

        public ICommand LoadItemsCommand { get; }

        public ICommand AddAccessoryCommand { get; }

        public ICommand ClearAccessoriesCommand { get; }

        /// <summary>
        /// One accessory, as its page edits it, titled with its address and first name; a new one
        /// is a draft until it is stored.
        /// </summary>
        public class AccessoryItem : BaseViewModel
        {
            public AccessoryItem(IManagedAccessory accessory, bool isNew = false)
            {
                Accessory = accessory;
                // False unless the caller passes true.
                IsNew = isNew;
                // Trim drops the joining space when a part is empty, e.g. address 12 with an empty
                // first name gives "12".
                Title = (accessory.Address + " " + accessory.Name1).Trim();
                DeleteCommand = new Command(async () =>
                {
                    Accessory.Delete();
                    INavigation navigation = Application.Current.MainPage.Navigation;
                    // Closes the top modal page when one is open, otherwise pops the pushed page.
                    await (navigation.ModalStack.Count == 0 ? navigation.PopAsync() : navigation.PopModalAsync());
                });
            }

            public IManagedAccessory Accessory { get; }

            public bool IsNew { get; }

            public ICommand DeleteCommand { get; }
        }
    }
}
