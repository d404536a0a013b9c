using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Models;
using PriteDor.Models.Implementions;
using PriteDor.Views.ManagedObjects;
using Xamarin.Forms;

namespace PriteDor.ViewModels.ManagedObjects
{
    /// <summary>
    /// A new locomotive of the station whose menu is open: its name and address, the address
    /// detected on the programming track if wanted. Next stores it and opens it in place of this
    /// page; a car without a name is not added, as a stored car keeps no empty name.
    /// </summary>
    public class AddCarViewModel : BaseViewModel
    {
        private string name = string.Empty;
        private ushort address = 3;

        public AddCarViewModel()
        {
            Title = Translation.GetTranslation("title.addCar");
            CurrentObject = MasterViewModel.OpenObject;
            DetectLocomotiveCommand = new Command(async () =>
            {
                IsBusy = true;
                Address = await Task.Run(() => DetectAddress(((BaseCommandStation)CurrentObject).CommandStation));
                IsBusy = false;
            });
            NextCommand = new Command(async () =>
            {
                if (string.IsNullOrEmpty(Name))
                {
                    return;
                }

                IManagedCar car = ((IManagedCars)CurrentObject).AddManagedCar(Name, Address);
                car.StoreChanges();
                INavigation navigation = Application.Current.MainPage.Navigation;
                navigation.InsertPageBefore(new CarItemPage(new CarListViewModel.CarItem(car)), navigation.NavigationStack.Last());
                await navigation.PopAsync();
            });
        }

        public object CurrentObject { get; }

        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        public ushort Address
        {
            get => address;
            set => SetProperty(ref address, value);
        }

        public ICommand DetectLocomotiveCommand { get; }

        public ICommand NextCommand { get; }

        /// <summary>
        /// The address of the decoder on the programming track: CV1, or CV17 and CV18 when CV29
        /// selects the long address; the address given before when the decoder does not answer.
        /// </summary>
        private ushort DetectAddress(iCommandStation station)
        {
            iCar car = new Locomotive(station, null);
            station.Cars.Remove(car);
            car.Decoder.AutomaticReadConfigurationVariable = true;
            byte? Read(ushort cv) => car.Decoder.GetConfigurationVariable(0, 0, cv, eConfigurationVariableType.Byte).Value;

            station.PowerMode = (ushort)PowerMode.ProgrammingTrack;
            byte? cv29 = Read(29);
            ushort detected = cv29 == null ? Address : (cv29 & 0x20) == 0 ? Read(1) ?? Address : iDecoder.ConvertLongAddress(Read(17) ?? 0, Read(18) ?? 0);
            station.PowerMode = (ushort)PowerMode.Stop;
            return detected;
        }
    }
}
