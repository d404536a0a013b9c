using BrilaTor.Models.Cars;
using PriteDor.Enums;
using PriteDor.Interfaces.Project.BrakeControl;
using PriteDor.Models;
using PriteDor.Models.Implementions;

namespace PriteDor.ViewModels.Engine
{
    /// <summary>
    /// The brakes of the object whose menu is open (ABC, DC, HLU, constant braking distance,
    /// emergency brake) and, for a decoder, the speed its loco is driven at to try them.
    /// </summary>
    public class BrakeControlViewModel : DecoderSettingsViewModel
    {
        private double currentCarSpeed;

        public BrakeControlViewModel(EToolbar toolbar) : base(MasterViewModel.OpenObject, typeof(IABC), typeof(IDC), typeof(IHLU), typeof(IConstantBrakingDistance), typeof(IEmergencyBrakeDeceleration))
        {
            Toolbar = toolbar;
            if (Locomotive != null)
            {
                currentCarSpeed = Locomotive.Speed.Step;
                Locomotive.Decoder.LocomotiveSpeedChanged += (sender, e) => CurrentCarSpeed = Locomotive.Speed.Step;
            }
        }

        public EToolbar Toolbar { get; }

        public bool HasAbc => CurrentObject is IABC;
        public bool HasDc => CurrentObject is IDC;
        public bool HasHlu => CurrentObject is IHLU;
        public bool HasConstantBrakingDistance => CurrentObject is IConstantBrakingDistance;
        public bool HasEmergencyBrakeDeceleration => CurrentObject is IEmergencyBrakeDeceleration;
        public bool HasLocomotive => Locomotive != null;

        private Locomotive Locomotive => (CurrentObject as BaseDecoder)?.Decoder.Car as Locomotive;

        /// <summary>
        /// The speed step the decoder's loco drives at; a step above 0 switches the track to driving.
        /// </summary>
        public double CurrentCarSpeed
        {
            get => currentCarSpeed;
            set
            {
                if (!SetProperty(ref currentCarSpeed, value) || Locomotive == null || Locomotive.Speed.Step == (byte)value)
                    return;
                if (value > 0)
                    Locomotive.CommandStation.PowerMode = (ushort)PowerMode.Normal;
                Locomotive.Speed = new Speed((byte)value, Locomotive.Speed.Direction);
            }
        }
    }
}
