using System;
using System.Threading;
using System.Threading.Tasks;
using BrilaTor.Models.Abstracts;

namespace PriteDor.Interfaces.CommandStation
{
    public interface ICommandStation
    {
        bool TrackPowerState { get; set; }
        Task Disconnect();
        event EventHandler ShortCircuitOccurred;
    }

    /// <summary>
    /// A car run through a command station.
    /// </summary>
    public interface ICar
    {
        iCar Locomotive { get; }
    }

    public interface IDecoderDetails
    {
        /// <summary>
        /// Reads the identity of the decoder on the track; completes with null when none answers.
        /// </summary>
        Task<IDecoderDetail> ReadDecoderDetail(string data, CancellationTokenSource cancellationTokenSource = null);
    }

    public interface ITester
    {
        bool IsTesterEnabled { get; set; }

        /// <summary>
        /// Power on the tester's NEM651 socket.
        /// </summary>
        bool IsTesterNem651Enabled { get; set; }

        /// <summary>
        /// What the tester last measured on the decoder in it: the motor's revolutions per second,
        /// then the PWM (%) of AUX0 front, AUX0 rear and AUX1 to AUX8; null before the first reading.
        /// </summary>
        byte[] TesterOutputs { get; }

        /// <summary>
        /// Measures again; TesterOutputs then holds the new values (PropertyChanged names it).
        /// </summary>
        Task ReadTesterOutputs();
    }

    /// <summary>
    /// Marks a station with a programming track.
    /// </summary>
    public interface IProgramingTrack
    {
    }

    /// <summary>
    /// A station with an analog track output.
    /// </summary>
    public interface IAnalogTrack
    {
        bool IsAnalogTrackEnabled { get; set; }
    }

    /// <summary>
    /// Marks a station whose CVs can be read and written one by one.
    /// </summary>
    public interface IConfigurationVariable
    {
    }

    /// <summary>
    /// A station that reports its live state: each read asks the station anew.
    /// </summary>
    public interface ICurrentStateInformation
    {
        /// <summary>Volts on the track.</summary>
        double TrackVoltage { get; }

        /// <summary>Amperes drawn from the track.</summary>
        double TrackCurrent { get; }
    }

    /// <summary>
    /// A station with a WiFi configuration: the network it joins.
    /// </summary>
    public interface IWiFiConfiguration
    {
        string WiFiSsid { get; set; }
        string WiFiPassword { get; set; }
    }

    /// <summary>
    /// Marks a station with a beeper.
    /// </summary>
    public interface IBeep
    {
    }
}
