using BrilaTor.Models.Abstracts;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project.Protocol;

namespace PriteDor.ViewModels.Information
{
    /// <summary>
    /// The DCC address of a project: short or long, and both values.
    /// </summary>
    public class AddressViewModel : BaseViewModel
    {
        private readonly IDcc dcc;

        public AddressViewModel(object currentObject)
        {
            dcc = currentObject as IDcc;
            Title = Translation.GetTranslation("menu.address");
        }

        public bool HasLongAddress
        {
            get => dcc.HasLongDccAddress;
            set
            {
                if (value == dcc.HasLongDccAddress)
                    return;
                dcc.HasLongDccAddress = value;
                OnPropertyChanged();
            }
        }

        public byte ShortAddress
        {
            get => dcc.ShortDccAddress;
            set
            {
                if (value == dcc.ShortDccAddress)
                    return;
                dcc.ShortDccAddress = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only an address that CV17 and CV18 hold (ConvertLongAddress gives it back) is stored;
        /// any other is refused and the stored one shows again.
        /// </summary>
        public int LongAddress
        {
            get => dcc.LongDccAddress;
            set
            {
                if (value == dcc.LongDccAddress)
                    return;
                var cvs = iDecoder.ConvertLongAddress((ushort)value);
                if (iDecoder.ConvertLongAddress(cvs.Key, cvs.Value) == value)
                    dcc.LongDccAddress = (ushort)value;
                OnPropertyChanged();
            }
        }
    }
}
