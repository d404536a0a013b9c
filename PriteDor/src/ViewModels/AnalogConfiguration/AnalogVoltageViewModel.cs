/*
 * Edits the decoder's IEngineDirectCurrent settings for analog voltages; its reset covers every
 * setting except the three speed checks that AnalogMotorTheoryViewModel resets.
 */
using System.Linq;
using System.Windows.Input;
using PriteDor.Interfaces.Project.MotorControlTheory;
using PriteDor.ViewModels.Engine;

namespace PriteDor.ViewModels.AnalogConfiguration
{
    /// <summary>
    /// Voltages and speed in analog (DC) operation.
    /// </summary>
    public class AnalogVoltageViewModel : DecoderSettingsViewModel
    {
        public AnalogVoltageViewModel(IEngineDirectCurrent currentObject) : base(currentObject, typeof(IEngineDirectCurrent))
        {
        }

        public ICommand ResetButtonClicked => ResetCommand;

        protected override bool Resets(string name) => !AnalogMotorTheoryViewModel.Settings.Contains(name);
    }
}
