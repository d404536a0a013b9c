/*
 * Edits the decoder's IEngineDirectCurrent settings for analog load regulation; its reset covers
 * only the three speed-check settings.
 */
using System.Linq;
using System.Windows.Input;
using PriteDor.Interfaces.Project.MotorControlTheory;
using PriteDor.ViewModels.Engine;

namespace PriteDor.ViewModels.AnalogConfiguration
{
    /// <summary>
    /// The speed checks of the load regulation in analog (DC) operation.
    /// </summary>
    public class AnalogMotorTheoryViewModel : DecoderSettingsViewModel
    {
        /// <summary>
        /// Shared with AnalogVoltageViewModel, which resets exactly the settings not in this list,
        /// so the two views split the reset between them.
        /// </summary>
        internal static readonly string[] Settings = { nameof(IEngineDirectCurrent.UseMotorControlTheoryAnalogNoSpeedCheck), nameof(IEngineDirectCurrent.UseMotorControlTheoryAnalogMaxSpeedCheck), nameof(IEngineDirectCurrent.UseMotorControlTheoryAnalogMaxSpeedCheckVoltage) };

        public AnalogMotorTheoryViewModel(IAnalog currentObject) : base(currentObject, typeof(IEngineDirectCurrent))
        {
        }

        public ICommand ResetButtonClicked => ResetCommand;

        protected override bool Resets(string name) => Settings.Contains(name);
    }
}
