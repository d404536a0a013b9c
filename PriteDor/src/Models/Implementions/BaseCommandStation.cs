/*
 * A base for command-station models that wraps the library's iCommandStation. It tracks the
 * connection state and maps a track-power bool onto the station's power mode. Changes raise
 * PropertyChanged, and derived classes report short circuits through OnShortCircuitOccurred.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BrilaTor.Models.Abstracts;
using PriteDor.Interfaces.CommandStation;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// Base of the command-station models: connection and track power over the library's station.
    /// </summary>
    public abstract class BaseCommandStation : ICommandStation, INotifyPropertyChanged
    {
        protected BaseCommandStation(iCommandStation commandStation)
        {
            // The wrapped station is fixed at construction, because the setter is private.
            CommandStation = commandStation;
        }

        public iCommandStation CommandStation { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler ShortCircuitOccurred;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnShortCircuitOccurred()
        {
            ShortCircuitOccurred?.Invoke(this, EventArgs.Empty);
        }

        public bool IsConnected { get; private set; }

        public virtual async Task<bool> Connect()
        {
            // IsConnected takes whatever the library's Connect returns, and listeners are told
            // only after that result is in.
            IsConnected = await CommandStation.Connect();
            OnPropertyChanged(nameof(IsConnected));
            return IsConnected;
        }

        public virtual async Task Disconnect()
        {
            await CommandStation.Disconnect();
            // Set after the awaited Disconnect, so if that call throws, IsConnected keeps its old
            // value and no change is raised.
            IsConnected = false;
            OnPropertyChanged(nameof(IsConnected));
        }

        /// <summary>
        /// True while the track is powered; switching it on sets driving mode, off stops.
        /// </summary>
        public virtual bool TrackPowerState
        {
            // Any mode other than Stop counts as powered.
            get => CommandStation.PowerMode != (ushort)PowerMode.Stop;
            set
            {
                // true writes Normal and false writes Stop; the change is raised for
                // TrackPowerState via CallerMemberName.
                CommandStation.PowerMode = (ushort)(value ? PowerMode.Normal : PowerMode.Stop);
                OnPropertyChanged();
            }
        }
    }
}
