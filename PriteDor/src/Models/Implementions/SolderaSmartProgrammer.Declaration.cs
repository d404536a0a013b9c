#region

using BrilaTor.Enums;
using BrilaTor.EventArgs;
using BrilaTor.Models;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.CommandStations.Esu;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Interfaces.Project;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

#endregion

// ReSharper disable once CheckNamespace

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartProgrammer : BaseCommandStation, IDecoderDetail, IDecoderDetails, IProtocolConfiguration,
        INotifyPropertyChanged, IManagedCars, IManagedAccessories, IAutomaticMode, IProgramingTrack, IAnalogTrack, ITester,
        IConfigurationVariable, IFirmware, ISusi, IWiFiConfiguration, IEquipmentSensors, ICurrentStateInformation, IBeep
    {
    }
}
