/*
 * Builds one row per locomotive slot of a scenario, offering every stored locomotive as a choice
 * and writing a choice back to the scenario's mapping through a callback. Each row starts on the
 * locomotive whose address the slot holds.
 */
using System.Linq;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Models.Implementions;

namespace PriteDor.ViewModels.AutomaticMode
{
    /// <summary>
    /// The locomotive slots of a scenario, each given one of the programmer's stored locomotives.
    /// </summary>
    public class ScenarioCarsViewModel : BaseViewModel
    {
        public ScenarioCarsViewModel(object currentObject, IAutomaticModeScenario scenario)
        {
            Title = scenario.Name;
            IManagedCar[] cars = ((IManagedCars)currentObject).GetManagedCars();
            // Choices keep the order of cars, so a choice index also indexes cars; a slot that is
            // empty, or holds an address no stored car has, starts at -1.
            string[] choices = cars.Select(car => car.Name + " (" + car.Address + ")").ToArray();
            var names = ((SolderaSmartProgrammer.AutomaticModeScenario)scenario).AutomaticModeScenarioModel.Locomotives;
            Cars = scenario.GetAutomaticModeMappingCars().Select(slot => new ScenarioSlotViewModel(
                names[slot.Key].Translation,
                choices,
                slot.Value.HasValue ? System.Array.FindIndex(cars, car => car.Address == slot.Value.Value.Key) : -1,
                slot.Value?.Value ?? false,
                (index, isInverted) => scenario.SetAutomaticModeMappingCar(slot.Key, cars[index].Address, isInverted))).ToArray();
        }

        public ScenarioSlotViewModel[] Cars { get; }
    }
}
