using System.Linq;
using System.Windows.Input;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Views.ManagedObjects;
using Xamarin.Forms;

namespace PriteDor.ViewModels.ManagedObjects
{
    /// <summary>
    /// A new accessory of the station whose menu is open: Next stores it at the address given and
    /// opens it, in place of this page, as a draft to name.
    /// </summary>
    public class AddAccessoryViewModel : BaseViewModel
    {
        private ushort address = 1;

        public AddAccessoryViewModel()
        {
            Title = Translation.GetTranslation("title.addAccessory");
            Accessories = MasterViewModel.OpenObject as IManagedAccessories;
            NextCommand = new Command(async () =>
            {
                IManagedAccessory accessory = Accessories.AddManagedAccessory(Address);
                INavigation navigation = Application.Current.MainPage.Navigation.ModalStack.LastOrDefault()?.Navigation ?? Application.Current.MainPage.Navigation;
                navigation.InsertPageBefore(new AccessoryItemPage(new AccessoryListViewModel.AccessoryItem(accessory, true)), navigation.NavigationStack.Last());
                await navigation.PopAsync();
            });
        }

        public IManagedAccessories Accessories { get; }

        public ushort Address
        {
            get => address;
            set => SetProperty(ref address, value);
        }

        public ICommand NextCommand { get; }
    }
}
