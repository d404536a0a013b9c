/*
 * Builds one selector per accessory slot of an automatic-mode scenario, offering the programmer's
 * stored accessories and writing each choice straight back to the scenario.
 */
using System.Linq;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Models.Implementions;

namespace PriteDor.ViewModels.AutomaticMode
{
    /// <summary>
    /// The accessory slots of a scenario, each given one of the programmer's stored accessories.
    /// </summary>
    public class ScenarioAccessoriesViewModel : BaseViewModel
    {
        public ScenarioAccessoriesViewModel(object currentObject, IAutomaticModeScenario scenario)
        {
            Title = scenario.Name;
            IManagedAccessory[] accessories = ((IManagedAccessories)currentObject).GetManagedAccessories();
            // Joins the address and Name1 and trims the result, so accessory 12 without a name
            // shows as 12. Choices keep the order of accessories, so a choice index is also an
            // accessory index.
            string[] choices = accessories.Select(accessory => (accessory.Address + " " + accessory.Name1).Trim()).ToArray();
            var names = ((SolderaSmartProgrammer.AutomaticModeScenario)scenario).AutomaticModeScenarioModel.Accessories;
            // The preselected index comes from matching the slot's address; it is -1 when the slot
            // is empty or its address is no longer stored. A new choice writes that accessory's
            // address and its inversion flag.
            Accessories = scenario.GetAutomaticModeMappingAccessories().Select(slot => new ScenarioSlotViewModel(
                names[slot.Key].Translation,
                choices,
                slot.Value.HasValue ? System.Array.FindIndex(accessories, accessory => accessory.Address == slot.Value.Value.Key) : -1,
                slot.Value?.Value ?? false,
                (index, isInverted) => scenario.SetAutomaticModeMappingAccessory(slot.Key, accessories[index].Address, isInverted))).ToArray();
        }

        public ScenarioSlotViewModel[] Accessories { get; }
    }
}
