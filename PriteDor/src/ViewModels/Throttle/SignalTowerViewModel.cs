using System.Collections.ObjectModel;
using System.Windows.Input;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Views.ManagedObjects;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Throttle
{
    /// <summary>
    /// The accessories stored in the station, each switched by its button.
    /// </summary>
    public class SignalTowerViewModel : ThrottleBaseViewModel
    {
        private AccessoryButtonViewModel currentAccessory;

        public SignalTowerViewModel() : base(MasterViewModel.OpenObject)
        {
            AddAccessoryCommand = new Command(async () => await Application.Current.MainPage.Navigation.PushAsync(new AddAccessoryPage()));
        }

        public ObservableCollection<AccessoryButtonViewModel> Accessories { get; } = new ObservableCollection<AccessoryButtonViewModel>();

        public AccessoryButtonViewModel CurrentAccessory
        {
            get => currentAccessory;
            set => SetProperty(ref currentAccessory, value);
        }

        public ICommand AddAccessoryCommand { get; }

        /// <summary>
        /// Each time the page shows, the station's accessories are listed again (one added or
        /// deleted meanwhile shows or goes).
        /// </summary>
        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                if (value)
                {
                    Accessories.Clear();
                    foreach (IManagedAccessory accessory in ((IManagedAccessories)CurrentObject).GetManagedAccessories())
                        Accessories.Add(new AccessoryButtonViewModel(accessory));
                }
                base.IsLoaded = value;
            }
        }

        public class AccessoryButtonViewModel
        {
            public AccessoryButtonViewModel(IManagedAccessory accessory)
            {
                Accessory = accessory;
                ToggleStateCommand = new Command(() => Accessory.ToggleState());
            }

            public IManagedAccessory Accessory { get; }

            /// <summary>
            /// Its first name, or its address when it has none.
            /// </summary>
            public string Caption => string.IsNullOrEmpty(Accessory.Name1) ? Accessory.Address.ToString() : Accessory.Name1;

            public string Iconname => "traffic";

            public ICommand ToggleStateCommand { get; }
        }
    }
}
