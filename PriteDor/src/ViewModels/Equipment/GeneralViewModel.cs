/*
 * Gathers the current object's outputs and builds a blink generator row for each of the four blink
 * generator interfaces it implements, numbered 1 to 4 in that order. It also exposes the shared
 * blink generator speed when the object offers it.
 */
using System.Collections.Generic;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.Effects;

namespace PriteDor.ViewModels.Equipment
{
    /// <summary>
    /// EquipmentGeneralPage: the outputs of the decoder or project, and its blink generators.
    /// </summary>
    public class GeneralViewModel : BaseViewModel
    {
        private readonly object currentObject;

        public GeneralViewModel(object currentObject)
        {
            this.currentObject = currentObject;
            Title = Translation.GetTranslation("menu.equipment");
            // An object without outputs gives an empty array rather than null.
            Connectors = (currentObject as IConnectors)?.GetConnectors() ?? new IConnector[0];
            if (currentObject is IBlinkGenerator1 g1)
                ExtendedBlinkGenerators.Add(new ExtendedBlinkGeneratorViewModel(1, () => g1.BlinkGenerator1OnTime, v => g1.BlinkGenerator1OnTime = v, () => g1.BlinkGenerator1OffTime, v => g1.BlinkGenerator1OffTime = v));
            if (currentObject is IBlinkGenerator2 g2)
                ExtendedBlinkGenerators.Add(new ExtendedBlinkGeneratorViewModel(2, () => g2.BlinkGenerator2OnTime, v => g2.BlinkGenerator2OnTime = v, () => g2.BlinkGenerator2OffTime, v => g2.BlinkGenerator2OffTime = v));
            if (currentObject is IBlinkGenerator3 g3)
                ExtendedBlinkGenerators.Add(new ExtendedBlinkGeneratorViewModel(3, () => g3.BlinkGenerator3OnTime, v => g3.BlinkGenerator3OnTime = v, () => g3.BlinkGenerator3OffTime, v => g3.BlinkGenerator3OffTime = v));
            if (currentObject is IBlinkGenerator4 g4)
                ExtendedBlinkGenerators.Add(new ExtendedBlinkGeneratorViewModel(4, () => g4.BlinkGenerator4OnTime, v => g4.BlinkGenerator4OnTime = v, () => g4.BlinkGenerator4OffTime, v => g4.BlinkGenerator4OffTime = v));
        }

        public IConnector[] Connectors { get; }

        public List<ExtendedBlinkGeneratorViewModel> ExtendedBlinkGenerators { get; } = new List<ExtendedBlinkGeneratorViewModel>();

        /// <summary>
        /// The speed all extended blink generators run at.
        /// </summary>
        public byte BlinkGeneratorSpeed
        {
            // An object without extended blink generators reads as speed 0.
            get => (currentObject as IExtendedBlinkGenerators)?.BlinkGeneratorSpeed ?? 0;
            set
            {
                // Only a changed value is written, but PropertyChanged is raised either way, so a
                // bound control without a backing object reads 0 again.
                if (currentObject is IExtendedBlinkGenerators blinkGenerators && value != blinkGenerators.BlinkGeneratorSpeed)
                    blinkGenerators.BlinkGeneratorSpeed = value;
                OnPropertyChanged();
            }
        }
    }
}
