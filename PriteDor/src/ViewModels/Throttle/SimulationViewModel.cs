using System.Collections.Generic;
using System.Linq;
using BrilaTor.Enums;
using BrilaTor.Files;
using PriteDor.Controls;
using PriteDor.Interfaces.Project;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Throttle
{
    /// <summary>
    /// A decoder configuration tried offline: its function keys are switched here, and its outputs
    /// follow through its function mappings, at the speed set for the simulation, going forward.
    /// </summary>
    public class SimulationViewModel : BaseViewModel
    {
        private static readonly eDirections[] backwards = { eDirections.Backward, eDirections.BACKWARD, eDirections.backward, eDirections.Backwards, eDirections.Reverse, eDirections.Down, eDirections.AnyRuckwarts };
        private readonly HashSet<byte> keysOn = new HashSet<byte>();

        public SimulationViewModel(ISimulation simulation)
        {
            Simulation = simulation;
            Functions = ((simulation as IFunctionKeys)?.GetFunctionKeys() ?? new IFunctionKey[0]).Select(key => new FunctionButtonControl("F" + key.Number, false, isOn =>
            {
                if (isOn)
                    keysOn.Add(key.Number);
                else
                    keysOn.Remove(key.Number);
                Simulate();
            })).ToList();
            Connectors = ((simulation as IConnectors)?.GetConnectors() ?? new IConnector[0]).Select(connector => new ThrottleCarsViewModel.CarConnectorViewModel(connector.Name)).ToList();
        }

        public ISimulation Simulation { get; }

        public List<FunctionButtonControl> Functions { get; }

        public List<ThrottleCarsViewModel.CarConnectorViewModel> Connectors { get; }

        public List<LocomotiveDetailEquipmentViewModel> Equipments { get; } = new List<LocomotiveDetailEquipmentViewModel>();

        /// <summary>
        /// The height of the speed bar in its 75-pixel tile.
        /// </summary>
        public double SpeedIsProcess => Simulation.SimulationSpeedCurrent * 75.0 / 255;

        public string CurrentSpeedIcon => MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.AV, Simulation.SimulationSpeedCurrent > 0 ? "play_arrow" : "stop");

        public Color CurrentSpeedTopTextColor => Color.White;

        public Color CurrentSpeedBottomTextColor => Color.White;

        public string CurrentSpeedRpm => Simulation.SimulationSpeedCurrent + "/s";

        /// <summary>
        /// No picture of the locomotive is known, so none is shown.
        /// </summary>
        public string ImagePath => null;

        /// <summary>
        /// An output is on when a mapping switches it whose keys are all on, none of whose off keys
        /// is on, and whose driving and direction conditions hold.
        /// </summary>
        private void Simulate()
        {
            bool driving = Simulation.SimulationSpeedCurrent > 0;
            var outputsOn = ((Simulation as IFunctionMappings)?.GetFunctionMappings() ?? new IFunctionMapping[0])
                .Where(mapping => mapping.Ons.Count > 0 && mapping.Ons.All(key => keysOn.Contains(key.Number))
                    && !(mapping.HasOffs && mapping.Offs != null && mapping.Offs.Any(key => keysOn.Contains(key.Number)))
                    && (!mapping.HasDriving || mapping.Driving == null || mapping.Driving == driving)
                    && (!mapping.HasDirection || mapping.Direction == null || !backwards.Contains(mapping.Direction.Value)))
                .SelectMany(mapping => mapping.OutsPhysical?.GetList() ?? new eConnectorName[0])
                .ToList();
            foreach (var connector in Connectors)
                connector.Pwm = (byte)(outputsOn.Contains(connector.Name) ? 100 : 0);
        }

        /// <summary>
        /// A piece of equipment drawn over the locomotive's picture, seen while it is switched on.
        /// </summary>
        public class LocomotiveDetailEquipmentViewModel : BaseViewModel
        {
            public string ImagePath { get; set; }

            public double Opacity { get; set; }
        }
    }
}
