using System.Windows.Input;
using PriteDor.Interfaces.Project.Protocol;
using PriteDor.ViewModels.Engine;

namespace PriteDor.ViewModels.AnalogConfiguration
{
    /// <summary>
    /// Which analog modes are on: DC, AC and the automatic switch between them.
    /// </summary>
    public class AnalogProtocolsViewModel : DecoderSettingsViewModel
    {
        public enum eShowParameter
        {
            All
        }

        public AnalogProtocolsViewModel(IDirectCurrent currentObject, eShowParameter showParameter) : base(currentObject, typeof(IDirectCurrent))
        {
            ShowParameter = showParameter;
        }

        public eShowParameter ShowParameter { get; }


        public ICommand ResetButtonClicked => ResetCommand;
    }
}
