using System.ComponentModel;

namespace PriteDor.Interfaces.CommandStation
{
    /// <summary>
    /// Configuration details and properties of the command station protocol.
    /// </summary>
    public interface IProtocolConfiguration : INotifyPropertyChanged
    {
        #region DCC Properties

        bool HasProtocolDcc { get; }

        /// <summary>
        /// Reported separately from HasProtocolDcc, so neither flag can be derived from the other.
        /// </summary>
        bool HasProtocolDccEnabled { get; }

        bool IsProtocolDccEnabled { get; set; }

        bool HasProtocolRailcomEnabled { get; }

        bool IsProtocolRailcomEnabled { get; set; }

        bool HasProtocolRailcomPlusEnabled { get; }

        bool IsProtocolRailcomPlusEnabled { get; set; }

        #endregion

        #region MFX Properties

        bool HasProtocolMfxEnabled { get; }

        bool IsProtocolMfxEnabled { get; set; }

        #endregion

        #region Track Voltage

        /// <summary>
        /// These are read-only range figures; the settable values are TrackDigitalVoltageMinimum
        /// and TrackDigitalVoltageMaximum.
        /// </summary>
        double TrackDigitalVoltageValueMinimum { get; }

        double TrackDigitalVoltageValueMaximum { get; }

        /// <summary>
        /// Only digital voltage and track current have a multiplier. The DC voltage members have
        /// none, so generic voltage handling must not expect one.
        /// </summary>
        double TrackDigitalVoltageValueMultiplier { get; }

        /// <summary>
        /// Indicates if minimum track voltage (Zugspannung min.) is available
        /// </summary>
        bool HasTrackDigitalVoltageMinimum { get; }

        double TrackDigitalVoltageMinimum { get; set; }

        /// <summary>
        /// Indicates if maximum track voltage (Zugspannung max.) is available
        /// </summary>
        bool HasTrackDigitalVoltageMaximum { get; }

        /// <summary>
        /// Value of maximum track voltage (Zugspannung max.)
        /// </summary>
        double TrackDigitalVoltageMaximum { get; set; }

        bool HasTrackDigitalVoltageAuto { get; }

        /// <summary>
        /// Indicates the state of track voltage (Zugspannung) 
        /// for automatic setting (recommended)
        /// </summary>
        bool IsTrackDigitalVoltageAuto { get; set; }

        /// <summary>
        /// These are read-only range figures for DC voltage; the settable values are the Minimum
        /// and Maximum members below.
        /// </summary>
        double TrackDirectCurrentVoltageValueMinimum { get; }

        double TrackDirectCurrentVoltageValueMaximum { get; }

        /// <summary>
        /// Indicates if minimum DC track voltage (Gleichspannung min.) is available
        /// </summary>
        bool HasTrackDirectCurrentVoltageMinimum { get; }

        /// <summary>
        /// Value of minimum DC track voltage (Gleichspannung min.)
        /// </summary>
        double TrackDirectCurrentVoltageMinimum { get; set; }

        /// <summary>
        /// Indicates if maximum DC track voltage (Gleichspannung max.) is available
        /// </summary>
        bool HasTrackDirectCurrentVoltageMaximum { get; }

        /// <summary>
        /// Value of maximum track voltage (Gleichspannung max.)
        /// </summary>
        double TrackDirectCurrentVoltageMaximum { get; set; }

        /// <summary>
        /// Minimum track current (Gleisstrom)
        /// </summary>        
        double TrackCurrentValueMinimum { get; }

        /// <summary>
        /// Maximum track current (Gleisstrom)
        /// </summary>  
        double TrackCurrentValueMaximum { get; }

        double TrackCurrentValueMultiplier { get; }

        /// <summary>
        /// Indicates if maximum track current is available
        /// </summary>
        bool HasTrackCurrentMaximum { get; }

        /// <summary>
        /// Maximum track current (Gleisstrom)
        /// </summary>
        double TrackCurrentMaximum { get; set; }

        #endregion

        #region RailCom Property Methods

        /// <summary>
        /// Returns bool, not a Task like the firmware install, so callers get the result without
        /// awaiting.
        /// </summary>
        bool StartRailComCalibration();

        /// <summary>
        /// Indicates if RailCom calibration is possible
        /// </summary>
        bool HasRailComCalibration { get; }

        /// <summary>
        /// True if RailCom calibration is already started in command station, False if not started and null otherwise
        /// </summary>
        bool? RailComCalibrationState { get; }

        /// <summary>
        /// RailCom calibration offset value
        /// </summary>
        int RailComCalibrationValue { get; set; }

        /// <summary>
        /// These are integers, unlike the double-typed voltage and current range figures, so do not
        /// share range code with them.
        /// </summary>
        int RailComCalibrationValueMinimum { get; }

        int RailComCalibrationValueMaximum { get; }


        /// <summary>
        /// Counterpart of StartRailComCalibration; it also returns bool rather than a Task.
        /// </summary>
        bool StopRailComCalibration();

        #endregion
    }
}
