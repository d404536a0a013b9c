using System;
using System.Collections.Generic;
using BrilaTor.Files;
using BrilaTor.Models.Cars;
using PriteDor.Interfaces.CommandStation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Throttle
{
    /// <summary>
    /// The decoder tester: a stored car is chosen and driven like a locomotive, while the tester's
    /// measurements of its motor and outputs are read twice a second.
    /// </summary>
    public class TesterViewModel : ThrottleLocomotiveViewModel
    {
        public TesterViewModel(object currentObject, bool withToolbarRefresh, bool withToolbarEdit) : base(currentObject, withToolbarRefresh, withToolbarEdit)
        {
        }

        public IManagedCar[] Cars => (CurrentObject as IManagedCars)?.GetManagedCars() ?? new IManagedCar[0];

        /// <summary>
        /// The height of the speed bar in its 80-pixel tile.
        /// </summary>
        public double CurrentSpeed => ((Car as Locomotive)?.Speed.Step ?? 0) * 80.0 / 126;

        public string CurrentSpeedIcon => MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.AV, CurrentSpeed > 0 ? "play_arrow" : "stop");

        public Color CurrentSpeedTopTextColor => Color.White;

        public Color CurrentSpeedBottomTextColor => Color.White;

        /// <summary>
        /// The motor's revolutions per second, as the tester measures them.
        /// </summary>
        public string CurrentSpeedRpm => ((CurrentObject as ITester)?.TesterOutputs?[0] ?? 0) + " U/s";

        /// <summary>
        /// No picture of the locomotive is known, so none is shown.
        /// </summary>
        public string ImagePath => null;

        public List<SimulationViewModel.LocomotiveDetailEquipmentViewModel> Equipments { get; } = new List<SimulationViewModel.LocomotiveDetailEquipmentViewModel>();

        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                bool starting = value && !base.IsLoaded;
                base.IsLoaded = value;
                if (starting)
                {
                    OnPropertyChanged(nameof(Cars));
                    Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
                    {
                        if (IsLoaded && CurrentObject is ITester tester && tester.IsTesterEnabled)
                            tester.ReadTesterOutputs();
                        return IsLoaded;
                    });
                }
            }
        }

        protected override void Station_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.Station_PropertyChanged(sender, e);
            if (e.PropertyName == nameof(ITester.TesterOutputs))
            {
                OnPropertyChanged(nameof(CurrentSpeed));
                OnPropertyChanged(nameof(CurrentSpeedIcon));
                OnPropertyChanged(nameof(CurrentSpeedRpm));
            }
        }
    }
}
