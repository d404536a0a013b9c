using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Enums;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;
using Xamarin.Forms;
using BrilaTorConfigurationVariable = BrilaTor.Models.Decoders.ConfigurationVariable;

namespace PriteDor.ViewModels.CV
{
    /// <summary>
    /// The decoder's basic CVs (NMRA): CV1 address, CV2 start, CV3 acceleration and CV4
    /// deceleration rate, CV5 maximum and CV6 medium speed, CV29 configuration. They are read
    /// when the page shows; a value set is written at once or kept until stored, as the decoder
    /// writes CVs.
    /// </summary>
    public class BasicConfigurationViewModel : ConfigurationVariablesViewModel
    {
        private static readonly ushort[] Basic = { 1, 2, 3, 4, 5, 6, 29 };
        private ViewModels.ConfigurationVariableViewModel info;

        public BasicConfigurationViewModel() : base(MasterViewModel.OpenObject)
        {
            Title = Translation.GetTranslation("menu.basicConfiguration");
            StoreConfigurationCommand = new Command(async () => await ((IDecoder)CurrentObject).OnStoreChangesCommand());
        }

        public ICommand StoreConfigurationCommand { get; }

        /// <summary>
        /// The CV info box: the basic CVs with their values.
        /// </summary>
        public ViewModels.ConfigurationVariableViewModel Info
        {
            get => info;
            private set => SetProperty(ref info, value);
        }

        public byte Address { get => Get(1); set => Set(1, value); }

        public byte StartVoltage { get => Get(2); set => Set(2, value); }

        public byte Acceleration { get => Get(3); set => Set(3, value); }

        public byte Deceleration { get => Get(4); set => Set(4, value); }

        public byte MaximumVoltage { get => Get(5); set => Set(5, value); }

        public byte MediumVoltage { get => Get(6); set => Set(6, value); }

        public byte Configuration { get => Get(29); set => Set(29, value); }

        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                base.IsLoaded = value;
                if (value)
                    _ = Read();
            }
        }

        private async Task Read()
        {
            var unanswered = Basic.ToList();
            foreach (ushort index in Basic)
            {
                if (await Decoder.ReadConfigurationVariable(0, 0, index) != null)
                    unanswered.Remove(index);
            }
            Say(unanswered.Count == 0 ? null : "error.cvNoAnswer", unanswered.ToArray());
            Info = new ViewModels.ConfigurationVariableViewModel(Basic.Select(index => new Models.ConfigurationVariable(View(index), true)).ToArray());
            OnPropertyChanged(string.Empty);
        }

        private BrilaTorConfigurationVariable View(ushort index) => Decoder.GetConfigurationVariable(0, 0, index, eConfigurationVariableType.Byte);

        private byte Get(ushort index) => BrilaTorConfigurationVariable.GetFullByteCV(View(index)) ?? 0;

        /// <summary>
        /// Setting the value the CV holds changes nothing, so an entry giving back what it shows
        /// writes nothing.
        /// </summary>
        private void Set(ushort index, byte value, [CallerMemberName] string propertyName = "")
        {
            if (Get(index) == value)
                return;
            View(index).Value = value;
            OnPropertyChanged(propertyName);
        }
    }
}
